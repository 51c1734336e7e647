/*
 * Logs Damage when a Player-tagged collider enters this trigger; no health changes here.
 */
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ContactBuild
{
    public class ContactGeneric : MonoBehaviour
    {
        void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player")) Debug.Log("Damage");
        }
    }
}
