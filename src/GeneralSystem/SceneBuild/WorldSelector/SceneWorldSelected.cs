/*
 * Lets the player cycle through a list of worlds and confirm one, which activates that world's
 * loader object and the focus camera. Input comes from the J, L and K keys polled in Update and
 * from InputReaderActions events hooked while enabled; both routes call the same PriorWorld,
 * NextWorld and Confirm. currentWorldSelected is the hovered index and wraps at both ends.
 * lastWorldSelected is the confirmed index, starting at -1 for none, so confirming a new world
 * first deactivates the old one.
 */
using System;
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.InputPlayerBuild;
using UnityEngine;

namespace RaldaLor.Scripts.GeneralSystem.SceneBuild.WorldSelector
{
    public class SceneWorldSelected : MonoBehaviour
    {
        public List<WorldSelectorComponent> listWorldComponents;
        /// <summary>
        /// Index of the hovered world; an empty list makes every navigation call throw.
        /// </summary>
        public int currentWorldSelected;
        public int lastWorldSelected = -1;
        [HideInInspector] public InputReaderActions inputReaderActions;
        
        
        [Header("Confirm Area")]
        public GameObject focusCamera;
        
        void Awake()
        {
            // Read in Awake, so InputReaderActions must set its Instance earlier; if it is null,
            // OnEnable and OnDisable skip the event hooks and only the keys work.
            inputReaderActions = InputReaderActions.Instance;
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.J))
                PriorWorld();
            else if (Input.GetKeyDown(KeyCode.L))
                NextWorld();
            else if (Input.GetKeyDown(KeyCode.K))
                Confirm();
        }

        private void OnEnable()
        {
            if (inputReaderActions == null) return;
            inputReaderActions.OnNextEvent += NextWorld;
            inputReaderActions.OnPriorEvent += PriorWorld;
            inputReaderActions.OnAcceptEvent += Confirm;

            // The flag stays set while this selector listens, and OnDisable clears it.
            inputReaderActions.nextAndPriorOption = true;
        }

        private void OnDisable()
        {
            if(inputReaderActions == null) return;
            
            inputReaderActions.OnNextEvent -= NextWorld;
            inputReaderActions.OnPriorEvent -= PriorWorld;
            inputReaderActions.OnAcceptEvent -= Confirm;
            
            inputReaderActions.nextAndPriorOption = false;
        }

        void Confirm()
        {
            // Confirming the world that is already confirmed does nothing, so it is not activated
            // twice.
            if(lastWorldSelected == currentWorldSelected)
                {
                    Debug.Log("Same Level is load!");
                    return;
                }

                // -1 means nothing is confirmed yet, so there is no loader to deactivate.
                if(lastWorldSelected != -1)
                    listWorldComponents[lastWorldSelected].Deactivate();

                listWorldComponents[currentWorldSelected].Active();

                lastWorldSelected = currentWorldSelected;
                
                // focusCamera is switched on at every new confirmation and is never switched off
                // here.
                focusCamera.gameObject.SetActive(true);
        }

        void PriorWorld()
        {
            //Deactivate the HoverFunction
            listWorldComponents[currentWorldSelected].HoverMap(false);

            currentWorldSelected = currentWorldSelected - 1;
            // Wraps below zero to the last index: with 3 worlds, moving back from 0 gives 2.
            if (currentWorldSelected == -1)
            {
                currentWorldSelected = listWorldComponents.Count - 1;
            }

            HoveFunctions();
        }

        void NextWorld()
        {
            //Deactivate the HoverFunction
            listWorldComponents[currentWorldSelected].HoverMap(false);

            //Function NextWorld;
            currentWorldSelected = currentWorldSelected + 1;
            // Wraps past the end to the first index: with 3 worlds, moving on from 2 gives 0.
            if (currentWorldSelected == listWorldComponents.Count)
            {
                currentWorldSelected = 0;
            }

            HoveFunctions();
        }

        /// <summary>
        /// Turns hover on for the new index after the caller turned it off for the old one, so only
        /// one world is hovered at a time.
        /// </summary>
        public void HoveFunctions()
        {
            //Active Hover Actions
            listWorldComponents[currentWorldSelected].HoverMap(true);
        }
    }
}
