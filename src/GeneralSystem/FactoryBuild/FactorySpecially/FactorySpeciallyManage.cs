/*
 * Cycles an element index with the J and L keys and applies it to the first
 * FactorySpeciallyComponent in the array. The index wraps around inside the length of that
 * component's objectScriptableObjects.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactorySpecially
{
    public class FactorySpeciallyManage : MonoBehaviour
    {
        public FactorySpeciallyComponent[] factorySpeciallyComponents;

        public int currentElement;

        void Update()
        {
            // change
            if (Input.GetKeyDown(KeyCode.J))
            {
                currentElement--;
                CheckValue();
                ShowFactory();
            }
            else if (Input.GetKeyDown(KeyCode.L))
            {
                currentElement++;
                CheckValue();
                ShowFactory();
            }
        }

        void CheckValue()
        {
            // Only the exact bounds are checked, because each key press moves the index by one.
            // With 3 elements, L at 2 gives 3, which wraps to 0; J at 0 gives -1, which wraps to
            // 2.
            if (currentElement == factorySpeciallyComponents[0].objectScriptableObjects.Length)
            {
                currentElement = 0;
            }
            else if (currentElement == -1)
            {
                currentElement = factorySpeciallyComponents[0].objectScriptableObjects.Length - 1;
            }
        }

        void ShowFactory()
        {
            SetComponent();
        }

        void SetComponent()
        {
            // Only element 0 of factorySpeciallyComponents is driven; any other entries are never
            // used here.
            factorySpeciallyComponents[0].SetCurrentElementComponent(currentElement);
        }
    }
}
