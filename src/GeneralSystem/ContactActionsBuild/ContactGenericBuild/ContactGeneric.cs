/*
 * Plays an InteractionFeelComponent when something whose tag is listed in the shared
 * ContactGenericSo collides with or enters this object. It undoes that feel when the ship game
 * manager reports that gameplay ended or the level was completed. The subscription to
 * GameManagerShip's state event exists only while this component is enabled, so a disabled contact
 * does not undo its feel. _isFeelStarted links the two paths.
 */
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild;
using RaldaLor.Scripts.GeneralSystem.GameManagerBuild.Ships;
using RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.ContactActionsBuild.ContactGenericBuild
{
    public class ContactGeneric : MonoBehaviour
    {
        [SerializeField] private ContactGenericSo genericSo;
        public InteractionFeelComponent intoContact;
        [SerializeField] private bool disableOnContact;
        private bool _isFeelStarted;

        private void Awake()
        {
            Helpers.ValidateComponents(intoContact, nameof(intoContact), gameObject);
        }

        private void OnEnable()
        {
            GameManagerShip.Instance.OnStateGameplay += ChangeGameplay;
        }
        
        private void OnDisable()
        {
            GameManagerShip.Instance.OnStateGameplay -= ChangeGameplay;
        }

        private void OnCollisionEnter(Collision other)
        {
            // Every matching contact fires the feel again; the flag only records that at least one
            // contact did.
            if (Helpers.VerifiedString(genericSo.tagsContact, other.gameObject.tag)) { intoContact.FeelEvent(); _isFeelStarted = true; }
        }
        public bool invert = true;
        private void OnTriggerEnter(Collider other)
        {
            if (Helpers.VerifiedString(genericSo.tagsContact, other.gameObject.tag)) { intoContact.FeelEvent(); _isFeelStarted = true; }
        }

        private void OnTriggerExit(Collider other)
        {
            
        }

        private void ChangeGameplay(GameManagerStateGameplay state)
        {
            // With no feel component there is nothing to undo.
            if (intoContact == null)
            {
                return;
            }
            // Values other than these seven throw, so a new gameplay state has to be listed here.
            switch (state)
            {
                case GameManagerStateGameplay.End:
                case GameManagerStateGameplay.CompleteLevel:
                    // Only a feel this contact started is undone, and only once.
                    if (!_isFeelStarted) break;
                    _isFeelStarted = false;
                    intoContact.NoFeelEvent();
                    break;
                case GameManagerStateGameplay.None:
                case GameManagerStateGameplay.Start:
                case GameManagerStateGameplay.Restart:
                case GameManagerStateGameplay.Pause:
                case GameManagerStateGameplay.Resume:
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(state), state, null);
            }
        }
    }
}
