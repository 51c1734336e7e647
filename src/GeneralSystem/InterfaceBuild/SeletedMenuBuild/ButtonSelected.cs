/*
 * Marks one level button in a selection menu. Selecting it shows its highlight, tells
 * enterWorldButton which level to load and raises isSelectedThisButton. The buttons that list this
 * one in their ButtonSelecteds subscribe to that event in OnEnable, so selecting this button hides
 * their highlights. Pointer hover switches hoverMouse separately.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RaldaLor.Scripts.GeneralSystem.InterfaceBuild.SeletedMenuBuild
{
    public class ButtonSelected : MonoBehaviour,ISelectHandler,IDeselectHandler,IPointerEnterHandler,IPointerExitHandler
    {
        [SerializeField] private string levelName;
        [SerializeField] private ButtonEnter enterWorldButton;
        [SerializeField] private GameObject uISelected;
        [SerializeField] private GameObject hoverMouse;

        /// <summary>
        /// Peer buttons this one listens to; when any of them is selected, this button's uISelected
        /// is hidden.
        /// </summary>
        public List<ButtonSelected> ButtonSelecteds;
        public Action<bool> isSelectedThisButton;
        
        
        void OnEnable()
        {
            for (int i = 0; i < ButtonSelecteds.Count; i++)
            {
                ButtonSelecteds[i].isSelectedThisButton += OtherButtonIsSelected;
            }
        }
        public void OnDeselect(BaseEventData eventData)
        {
            
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            hoverMouse.SetActive(true);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            hoverMouse.SetActive(false);
        }

        public void OnSelect(BaseEventData eventData)
        {
            uISelected.SetActive(true);
            enterWorldButton.NameLevelToLoad = levelName;
            // Invoked without a null check, so at least one listener must be attached. That
            // happens when another button lists this one in its ButtonSelecteds.
            isSelectedThisButton(true);
        }

        /// <summary>
        /// The bool argument is ignored; any notification hides the highlight.
        /// </summary>
        private void OtherButtonIsSelected(bool isSelected)
        {
            uISelected.SetActive(false);
        }
        
    }
}
