/*
 * Puts a floor tile into its bad state through interactionFeelFloorBad and schedules the switch
 * back after timeToRestoreFloor seconds. FloorInterchangeManager picks which tiles call
 * SetFloorBad.
 */
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GameplaySystem.BossDesignBuild.Attack.FloorInterchange
{
    public class FloorInterchangeComponent : MonoBehaviour
    {
        public InteractionFeelMinimal interactionFeelFloorBad;
        public float timeToRestoreFloor = 5f;

        public void SetFloorBad()
        {
            interactionFeelFloorBad.ExecuteFeeling(true);
            Invoke(nameof(ResetFloor),timeToRestoreFloor);
        }

        public void ResetFloor()
        {
            interactionFeelFloorBad.ExecuteFeeling(false);
        }
    }
}
