using System.Collections;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.VFXBuild
{
    /// <summary>
    /// Starts a 5 second coroutine that does nothing when it finishes.
    /// </summary>
    public class TestEffect : MonoBehaviour
    {
        public ObjectScriptableObject poolObjects;
        // Start is called before the first frame update
        void Start()
        {
            StartCoroutine(CustomTest());
        }

        // Update is called once per frame
        void Update()
        {
        
        }

        IEnumerator CustomTest()
        {
            yield return new WaitForSeconds(5);
        }
    }
}
