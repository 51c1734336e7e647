/*
 * Each Left Shift press picks quantityGood distinct random indices into components and calls
 * SetFloorBad on each of those tiles. Number keeps drawing until it gets an index not already in
 * listNumber, so the list holds no duplicates.
 */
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

        private void Generate()
        {
            // Clearing first stops the previous press's indices from blocking this draw.
            listNumber.Clear();
            
            for (int i = 0; i < quantityGood; i++)
            {
                listNumber.Add(Number());
            }

            for (int i = 0; i < listNumber.Count ; i++)
            {
                components[listNumber[i]].SetFloorBad();
            }
        }

        public int Number()
        {
            int index = Random.Range(0, components.Length);
            
            // Requires quantityGood to be no greater than components.Length. Once every index is
            // taken, no draw can pass this check.
            while (listNumber.Contains(index))
            {
                index = Random.Range(0, components.Length);
            }

            return index;
        }
    }
}
