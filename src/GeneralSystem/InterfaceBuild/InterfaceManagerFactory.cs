/*
 * Spawns a pooled interface object, such as a floating number, at a world position and returns its
 * GameObject. Request asks the factory inventory for the entry whose id comes from the given
 * ObjectScriptableObject. It fills that entry's InterfacePopping text when both a value and a
 * colour are given, then leaves it in place or parents it to a target transform. Awake sets the
 * static Instance and resolves the inventory, so it must run before any Request.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.VFXBuild;
using RaldaLor.Scripts.UtilsBuild;
using JetBrains.Annotations;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild
{
    public class InterfaceManagerFactory : MonoBehaviour
    {
        //---VARIABLES----
        public static InterfaceManagerFactory Instance { get; set; }
        public FactoryObjectsManage interfaceInventory;

        //----------------
        //----METHOD------
        //----------------


        private void Awake()
        {
            //-- GLOBAL INSTANCE --
            if (Instance == null) Instance = this;
            else GameLog.LogError("Duplicate instance, please fix it", gameObject);

            // A FactoryObjectsManage on the same GameObject is used only when none was assigned in
            // the Inspector.
            if (interfaceInventory == null) interfaceInventory = GetComponent<FactoryObjectsManage>();
        }

        public GameObject Request(ObjectScriptableObject pool, Vector3 position, ModeEffect modeEffect,
            [CanBeNull] Transform followThisObject, int? value, Color? colorText)
        {
            var particle =
                interfaceInventory.Create(pool.idInInventory, interfaceInventory, position);

            // The text is set only when both value and colorText are non-null; a value with no
            // colour leaves the text as the prefab had it.
            if (particle.ObjectPool.TryGetComponent(out InterfacePopping popping))
                if (value != null && colorText != null)
                    popping.SetText(value.Value, colorText.Value);

            switch (modeEffect)
            {
                case ModeEffect.InSite:
                    break;
                case ModeEffect.Follow:
                    particle.ObjectPool.transform.SetParent(followThisObject);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(modeEffect), modeEffect, null);
            }

            return particle.ObjectPool;
        }
    }
}
