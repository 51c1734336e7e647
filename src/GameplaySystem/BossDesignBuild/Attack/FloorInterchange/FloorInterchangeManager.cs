using System.Collections.Generic;
using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.Attack.FloorInterchange
{
    public class FloorInterchangeManager : MonoBehaviour
    {
        public List<int> listNumber = new List<int>();
        public FloorInterchangeComponent[] components;
        public int quantityGood;

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.LeftShift))
            {
                Generate();
            }
        }

        /// <summary>
        /// Picks quantityGood distinct floors and marks each bad.
        /// </summary>
        private void Generate()
        {
            listNumber.Clear();
            
            for (int i = 0; i < quantityGood; i++)
            {
                int num = Number();
                listNumber.Add(num);
            }

            for (int i = 0; i < listNumber.Count ; i++)
            {
                components[listNumber[i]].SetFloorBad();
            }
        }

        /// <summary>
        /// Rerolls until it finds an unused index. If quantityGood exceeds components.Length, this
        /// loops forever.
        /// </summary>
        public int Number()
        {
            int num = Random.Range(0, components.Length);
            
            while (listNumber.Contains(num))
            {
                num = Random.Range(0, components.Length);
            }

            return num;
        }
    }
}
