/*
 * Describes one pool as an asset: its size, its prefab and per-slot state, and the counters the
 * inventory updates at run time. The inventory calls Clean then Setup before filling a pool, so
 * the counters restart and the slot arrays match quantityPoolObjets.
 */
using System;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric
{
    [CreateAssetMenu(fileName = "ObjectPool", menuName = "GameLogic/ObjectManagement/ObjectPoolGameObject", order = 1)]
    public class ObjectScriptableObject : ScriptableObject
    {
        [Range(1f, 500f)] public int quantityPoolObjets = 2;
        public ObjectIdentifier objectIdentifier;
        public int idInInventory;
        public int objectsAvailable;
        public int lastObjectUse;

        public void Setup()
        {
            objectIdentifier.idObject = new int[quantityPoolObjets];
            objectIdentifier.stateObjects = new StateObject[quantityPoolObjets];
        }

        public void Clean()
        {
            idInInventory = -1;
            lastObjectUse = -1;
            objectIdentifier.idObject = Array.Empty<int>();
            objectIdentifier.stateObjects = Array.Empty<StateObject>();
            objectsAvailable = quantityPoolObjets;
        }
    }
}
