/*
 * Casts a ray straight down from this object's position and has the factory create the configured
 * inventory item at the hit point, raised by distanciaAlSuelo. If the ray hits nothing, only a
 * warning is logged. A single instance is reached through Instance.
 */
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.Player
{
    public class InstantiateOnGround : MonoBehaviour
    {
        [SerializeField] private FactoryObjectsManage factory;
        [SerializeField] private ObjectScriptableObject entityObjectCreate;
        public static InstantiateOnGround Instance { get; set; }
        public float distanciaAlSuelo = 0.1f; // Distancia adicional para colocar el objeto encima del suelo
        [ConditionalPropertyInverse("useLocalTransform")] public Vector3 positionerTransform;
        public bool useLocalTransform = true;

       
        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                return;
            }
            GameLog.LogError("Duplicate instance, please fix it", gameObject);
        }
        
        
        public void InstanceOnGround()
        {
            RaycastHit hit;

            // No length or layer mask is given, so the nearest collider below on any default
            // raycast layer counts as ground.
            if (Physics.Raycast(transform.position, Vector3.down, out hit))
            {
                Vector3 puntoDestino = hit.point;

                // For example, a hit at y 2.0 with distanciaAlSuelo 0.1 spawns the item at y 2.1.
                puntoDestino.y += distanciaAlSuelo;
                
                factory.Create(entityObjectCreate.idInInventory, factory, puntoDestino);
            }
            else
            {
                Debug.LogWarning("No se detectó el suelo debajo del personaje.");
            }
        }
    }
}
