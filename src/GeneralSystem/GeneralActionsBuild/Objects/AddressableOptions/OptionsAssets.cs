/*
 * Serializable group of asset-handling settings: the load, spawn, destroy and unload modes, plus
 * whether an unloaded asset may be loaded again. It holds data only and does no work itself.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.GeneralActionsBuild.Objects.AddressableOptions
{
    /// <summary>
    /// Being serializable lets Unity store this class and edit it as a nested field of the
    /// component that holds it.
    /// </summary>
    [System.Serializable]
    public class OptionsAssets
    {
        [Header("Type Options Assets")]
        [Header("Spawn and Destroy objects options")]
        [Tooltip("Load mode")]
        public LoadOptionsAssets loadOptionsAssets;

        [Tooltip("Options for spawn objects when game or trigger")]
        public SpawnOptionsAssets spawnOptionsAssets;

        [Tooltip("Options for destroy objects")]
        public DestroyOptionsAssets destroyOptionsAssets;

        [Tooltip("Unload asset Mode")]
        public UnloadOptionsAssets unloadOptionsAssets;

        [Tooltip("When the game assets is unload, with this option can disabled reload the asset")]
        public bool reloadAssets;
    }
}
