/*
 * Shows short text messages by cycling through a fixed array of popup panels. ShowPopupMenu stores
 * the message in a field, and CenterPopup writes it into the next panel, brings that panel to the
 * front and restarts it by switching it off and on. The panel index wraps around, so when more
 * messages arrive than there are panels, the oldest panel is reused. Awake sets a static Instance
 * that other code uses to reach the manager, and ReadContainerMessage returns the stored text and
 * sprite in a new container.
 */
using System;
using RaldaLor.Scripts.UtilsBuild;
using TMPro;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild.PopupMessage
{
    public class PopupMessageManager : MonoBehaviour
    {
        /// <summary>
        /// The first instance to wake keeps this slot; a later one only logs an error and leaves
        /// Instance unchanged. The setter is public, so outside code can also replace it.
        /// </summary>
        public static PopupMessageManager Instance { get; set; }

        [SerializeField] private GameObject[] objectsPopup;

        /// <summary>
        /// Index of the panel the next message will use. It can sit one past the array end and is
        /// wrapped to zero at the start of the following CenterPopup call.
        /// </summary>
        private int _currentPopupToShow;

        /// <summary>
        /// Written by ShowPopupMenu before CenterPopup reads it, and read again by
        /// ReadContainerMessage.
        /// </summary>
        private string _dataMessage;
        private Sprite _spriteMessage;

       private void Awake()
        {
            if (Instance == null)
                Instance = this;
            else
            {
                GameLog.LogError("Duplicate instance, please fix it",gameObject);
            }
        }

       /// <summary>
       /// Builds a new container on each call, holding the text and sprite fields as they are at
       /// that moment.
       /// </summary>
       public ResultMessageContainer ReadContainerMessage()
       {
           var resultContainerMessage = new ResultMessageContainer();
           resultContainerMessage.TextData = _dataMessage;
           resultContainerMessage.IcoData = _spriteMessage;
           return resultContainerMessage;
       }
       
        #region Popup Manager

        #region Show Popup Menu

        /// <summary>
        /// Every direction and message type takes the same path: store the text, then show the next
        /// panel with it. Enum values outside the listed cases throw.
        /// </summary>
        public void ShowPopupMenu(string message,DirectionPopup directionPopup, TypePopupMessage type)
        {
            // The direction is only checked against the listed cases. It does not change where or
            // how the panel appears.
            switch (directionPopup)
            {
                case DirectionPopup.Top:
                case DirectionPopup.Left:
                case DirectionPopup.Right:
                case DirectionPopup.Down:
                case DirectionPopup.Center:
                    switch (type)
                    {
                        case TypePopupMessage.Information:
                            _dataMessage = message;
                            CenterPopup();
                            break;
                        case TypePopupMessage.Rewards:
                            _dataMessage = message;
                            CenterPopup();
                            break;
                        case TypePopupMessage.Alerts:
                            _dataMessage = message;
                            CenterPopup();
                            break;
                        case TypePopupMessage.Error:
                            _dataMessage = message;
                            CenterPopup();
                            break;
                        case TypePopupMessage.Action:
                            _dataMessage = message;
                            CenterPopup();
                            break;
                        case TypePopupMessage.Mission:
                            _dataMessage = message;
                            CenterPopup();
                            break;
                        case TypePopupMessage.Suggestions:
                            _dataMessage = message;
                            CenterPopup();
                            break;
                        case TypePopupMessage.Progress:
                            _dataMessage = message;
                            CenterPopup();
                            break;
                        case TypePopupMessage.Advertising:
                            _dataMessage = message;
                            CenterPopup();
                            break;
                        case TypePopupMessage.Notifications:
                            _dataMessage = message;
                            CenterPopup();
                            break;
                        case TypePopupMessage.Resource:
                            _dataMessage = message;
                            CenterPopup();
                            break;
                        case TypePopupMessage.NomPlayerMessage:
                            _dataMessage = message;
                            CenterPopup();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException(nameof(type), type, null);
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(directionPopup), directionPopup, null);
            }
        }

        #region CenterPopup

        /// <summary>
        /// Example with three panels: the first three calls use indices 0, 1 and 2. The fourth call
        /// finds index 3, resets it to 0, reuses the first panel and leaves the index at 1.
        /// </summary>
        private void CenterPopup()
        {   
            if (_currentPopupToShow >= objectsPopup.Length)
            {
                _currentPopupToShow = 0;
            }
            //Acomodar y mandar el objeto hasta delante de la profundidad
            objectsPopup[_currentPopupToShow].gameObject.transform.SetAsLastSibling();
            //apagar y luego prender para obligar a la maquina de estados que se resetee
            objectsPopup[_currentPopupToShow].gameObject.SetActive(false);
            objectsPopup[_currentPopupToShow].gameObject.SetActive(true);
            // The text is set after the panel is switched back on, on the first TextMeshProUGUI in
            // the panel or its children, so each panel needs one.
            objectsPopup[_currentPopupToShow].GetComponentInChildren<TextMeshProUGUI>().text = _dataMessage;
            _currentPopupToShow++;
        }

        #endregion
        

        #endregion

        #endregion 
    }

    /// <summary>
    /// Plain data holder returned by ReadContainerMessage, with public fields.
    /// </summary>
    public class ResultMessageContainer
    {
        public string TextData;
        public Sprite IcoData;
    }
}
