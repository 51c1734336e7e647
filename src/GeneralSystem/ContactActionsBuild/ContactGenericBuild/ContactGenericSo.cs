/*
 * Asset holding the tag list that ContactGeneric components share to decide which contacts play
 * their feel.
 */
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ContactActionsBuild.ContactGenericBuild
{
    [CreateAssetMenu(fileName = "Contact Generic", menuName = "GameLogic/Contact/Contact Generic", order = 1)]
    public class ContactGenericSo : ScriptableObject
    {
        [TagSelector]
        public string[] tagsContact;
    }
}
