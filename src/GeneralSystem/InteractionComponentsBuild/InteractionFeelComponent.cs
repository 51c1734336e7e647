/*
 * Gives one interaction its feedback. FeelEvent requests a pooled VFX and an interface object,
 * plays or starts a sound, asks an object manager to spawn an object and toggles the configured
 * feel objects. NoFeelEvent undoes that work through the objects and audio instance FeelEvent
 * stored in private fields, so it expects a FeelEvent to have run first. EnableAction and
 * DisableAction force a separate generic set of objects on or off, and in Multiple mode its
 * MonoBehaviours too, with optional one-shot sounds; FeelGeneric flips that same set. At runtime
 * each block runs only when its own bool flag is set.
 */
using System;
using RaldaLor.Scripts.GeneralSystem.FactoryBuild.FactoryGeneric;
using RaldaLor.Scripts.GeneralSystem.InterfaceBuild;
using RaldaLor.Scripts.GeneralSystem.LevelAdministratorBuild;
using RaldaLor.Scripts.GeneralSystem.ObjectManagementBuild.Object;
using RaldaLor.Scripts.GeneralSystem.VFXBuild;
using RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemAudioBuild;
using FMODUnity;
using RaldaLor.Scripts.UtilsBuild;
using UnityEngine;
using EventInstance = FMOD.Studio.EventInstance;

namespace RaldaLor.Scripts.GeneralSystem.InteractionComponentsBuild
{
    /// <summary>
    /// Settings come from the inspector. The methods below test each section's bool flag directly
    /// and never read modeScript.
    /// </summary>
    public class InteractionFeelComponent : MonoBehaviour
    {
        //Si requiere un nombre apra identificarlo más facilmente
        public bool useName;
        [SerializeField] [ConditionalProperty("useName")]
        private string nameIdentification;
        
        //=======================================================================================//
        #region VFX
        [Header("Settings")]
        [SerializeField] private ModeInteractionScript modeScript;
        [ConditionalHide("modeScript",1)]
        [Header("VFX Configuration")]
        [SerializeField] private bool hasEffect;
            
            /// <summary>
            /// Read only when useInstantiateManagerVfx is false; otherwise the VfxPlayerManager
            /// singleton serves the request.
            /// </summary>
            [ConditionalPropertyInverse("useInstantiateManagerVfx")]
            [SerializeField] public VfxManager vfxManager;

            //settings effect
            [SerializeField] [ConditionalProperty("hasEffect")]
            private ObjectScriptableObject effectPool;
            /// <summary>
            /// Passed twice in each request: its position as the spawn point, and the transform
            /// itself next to modeEffect.
            /// </summary>
            [SerializeField] [ConditionalProperty("hasEffect")]
            private Transform positionEffect;

        #endregion

        #region SOUND
        
        [Header("Sound Configurations")]
        [ConditionalHide("modeScript",1)]
        [SerializeField] private bool hasSound;
            [SerializeField] [ConditionalProperty("hasSound")]
            private Transform positionAudio;
            [ConditionalProperty("hasSound")]
            public EventReference audioEffect;
            [ConditionalProperty("hasSound")]
            public TypeGenericAudio typeGenericAudio;

        #endregion
        
        #region INTERFACE
        
        [Header("Interface Configurations")]
        [ConditionalHide("modeScript",1)]
        [SerializeField] private bool hasInterfaceInteraction;
            [ConditionalProperty("hasInterfaceInteraction")]
            public bool useInstantiateManagerInterface;
            [ConditionalProperty("hasInterfaceInteraction")]
            public ObjectScriptableObject objectPoolInterface;
            [ConditionalProperty("hasInterfaceInteraction")]
            public Transform positionInterface;

        #endregion

        #region CREATE GAMEOBJECT
        
        [Header("GameObject Factory Configurations")]
        [ConditionalHide("modeScript",1)]
        [SerializeField] private bool hasInvokeGameObjectInteraction;
            [SerializeField] [ConditionalProperty("hasInvokeGameObjectInteraction")]
            private bool useInstantiateManagerInvokeGameObject;
            /// <summary>
            /// Chooses between the player and the level object manager singletons. It is read only
            /// when useInstantiateManagerInvokeGameObject is true; otherwise objectManageGeneric
            /// serves the request.
            /// </summary>
            [SerializeField] [ConditionalProperty("useInstantiateManagerInvokeGameObject")]
            private ModeCreateObject modeCreation;
            [SerializeField] [ConditionalPropertyInverse("useInstantiateManagerInvokeGameObject")]
            private ObjectManagerGeneric objectManageGeneric;
            [SerializeField] [ConditionalProperty("hasInvokeGameObjectInteraction")]
            private ObjectScriptableObject effectInvokeGameObject;

        #endregion
        
        #region FEEL GAMEOBJECT GENERIC

        [Space(10)]
        [ConditionalHide("modeScript",1)]
        [SerializeField] public bool useFeelGenericObject;
        [ConditionalProperty("useFeelGenericObject")]
        public FeelGameObjectGeneric FeelGameObjectGenericType;
        [ConditionalHide("FeelGameObjectGenericType",0)]
        public GameObject feelGenericObject;
        [ConditionalHide("FeelGameObjectGenericType",1)]
        public GameObject[] feelGenericObjects;
        
        #endregion
        
        #region INVOKE GAMEOBJECT GENERIC

        [Space(20)]
        [Header("=============Generic Interaction==============")]
        [SerializeField] 
        [ConditionalHide("modeScript",2)]
        private bool hasInvokeGameObjectGenericInteraction;
        [ConditionalProperty("hasInvokeGameObjectGenericInteraction")] [SerializeField] 
        private TypeInteractionGameObjectGeneric typeInteractionGameObjectGeneric;
        /// <summary>
        /// Any value other than GameObjects makes EnableAction and DisableAction also switch
        /// monoBehaviours, but only in the Multiple case.
        /// </summary>
        [SerializeField] 
        private TypeGenericActions typeGenericActions;
        [ConditionalHide("typeInteractionGameObjectGeneric",1)]
        [SerializeField] 
        private GameObject gameObjectGeneric;
        [ConditionalHide("typeInteractionGameObjectGeneric",2)]
        public GameObject[] gameObjectsGeneric;
        [ConditionalHide("typeGenericActions",1)]
        public MonoBehaviour[] monoBehaviours;

        /// <summary>
        /// Played as a one-shot at this transform after EnableAction's switching. It does not
        /// depend on hasInvokeGameObjectGenericInteraction.
        /// </summary>
        public bool useAudioGenericEnabled;
        [ConditionalProperty("useAudioGenericEnabled")]
        public EventReference audioGenericEnabledReference;
        /// <summary>
        /// DisableAction runs from Awake, so this sound also plays once when the object wakes.
        /// </summary>
        public bool useAudioGenericDisabled;
        [ConditionalProperty("useAudioGenericDisabled")]
        public EventReference audioGenericDisableReference;

        #endregion


        /// <summary>
        /// True sends effect requests to the VfxPlayerManager singleton; false sends them to the
        /// vfxManager field.
        /// </summary>
        [SerializeField] [ConditionalProperty("hasEffect")]
        private bool useInstantiateManagerVfx = true;
        [SerializeField] [ConditionalProperty("hasEffect")]
        private ModeEffect modeEffect = ModeEffect.Follow;
        /// <summary>
        /// Set only in Continue mode by FeelEvent and stopped by NoFeelEvent. A second FeelEvent
        /// before NoFeelEvent overwrites the stored reference.
        /// </summary>
        private EventInstance _instanceAudio;
        private GameObject _objectInterface;
        private GameObject _objectSound;
        private GameObject _objectVfxCreate;

        void Awake()
        {
            // Puts the generic set into its off state before any interaction happens.
            DisableAction();
        }

        /// <summary>
        /// Reverses FeelEvent section by section, using the same flags. The VFX and interface
        /// releases act on whatever the most recent FeelEvent stored, so FeelEvent must already
        /// have run with those flags on.
        /// </summary>
        public void NoFeelEvent()
        {
            //VFX
            if (hasEffect)
            {
                _objectVfxCreate.GetComponent<RecycleObject>().Release();
            }
            
            //SOUND
            if (hasSound)
            {
                switch (typeGenericAudio)
                {
                    case TypeGenericAudio.OneShot:
                        // OneShot has nothing to stop, so ending the feel plays the same sound a
                        // second time.
                        AudioSystemManager.PlayOnShot(audioEffect, positionAudio.position);
                        break;
                    case TypeGenericAudio.Continue:
                        AudioSystemManager.StopInstance(_instanceAudio);
                        break;
                    default: throw new ArgumentOutOfRangeException();
                
                }
            }
            
            //INTERFACE
            if (hasInterfaceInteraction)
            {
                _objectInterface.GetComponent<RecycleObject>().Release();
            }

            //GENERIC ACTIONS OBJECTS
            if (useFeelGenericObject)
            {
                switch (FeelGameObjectGenericType)
                {
                    case FeelGameObjectGeneric.Single:
                         // This second flip restores the state the matching FeelEvent changed.
                         feelGenericObject.gameObject.SetActive( !feelGenericObject.activeSelf);
                        break;
                    case FeelGameObjectGeneric.Multiple:
                        foreach (var feel in feelGenericObjects)
                        {
                            feel.gameObject.SetActive( !feel.activeSelf);
                        }
                        break;
                    default:  throw new ArgumentOutOfRangeException();
                
                }
            }
        }
        
        /// <summary>
        /// Flips each generic object's active state without touching monoBehaviours or playing
        /// audio. EnableAction and DisableAction differ by setting a fixed state.
        /// </summary>
        public void FeelGeneric()
        {
            //GENERIC OBJECT
            if(hasInvokeGameObjectGenericInteraction)
            {   
                switch (typeInteractionGameObjectGeneric)
                {
                    case TypeInteractionGameObjectGeneric.Single:
                        gameObjectGeneric.SetActive(!gameObjectGeneric.activeSelf);
                        break;
                    case TypeInteractionGameObjectGeneric.Multiple:
                        for (int i = 0; i < gameObjectsGeneric.Length; i++)
                        {
                            gameObjectsGeneric[i].SetActive(!gameObjectsGeneric[i].activeSelf);
                        }
                        break;
                    case TypeInteractionGameObjectGeneric.None:
                        // An enum set to None only logs a warning and does nothing; values outside
                        // the listed cases throw.
                        GameLog.LogWarning("There arent options selected for generic",gameObject);
                        break;
                    default:  throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// The Single case sets one object inactive and leaves monoBehaviours alone. Only Multiple
        /// also disables them, after its objects are turned off.
        /// </summary>
        public void DisableAction()
        {
            if(hasInvokeGameObjectGenericInteraction)
            {   
                switch (typeInteractionGameObjectGeneric)
                {
                    case TypeInteractionGameObjectGeneric.Single:
                        gameObjectGeneric.SetActive(false);
                        break;
                    case TypeInteractionGameObjectGeneric.Multiple:
                        for (int i = 0; i < gameObjectsGeneric.Length; i++)
                        {
                            gameObjectsGeneric[i].SetActive(false);
                        }

                        if (typeGenericActions != TypeGenericActions.GameObjects)
                        {
                            foreach (var mono in monoBehaviours)
                            {
                                mono.enabled = false;
                            }
                        }
                        break;
                    case TypeInteractionGameObjectGeneric.None:
                        GameLog.LogWarning("There arent options selected for generic",gameObject);
                        break;
                    default:  throw new ArgumentOutOfRangeException();
                }
            }
            if (useAudioGenericDisabled)
            {
                // Runs whether or not the generic flag is set, after any switching above.
                AudioSystemManager.PlayOnShot(audioGenericDisableReference,transform.position);
            }
        }
        
        /// <summary>
        /// Sets the generic set active rather than flipping it. In the Multiple case the objects
        /// come on before the MonoBehaviours are enabled.
        /// </summary>
        public void EnableAction()
        {
            if(hasInvokeGameObjectGenericInteraction)
            {   
                switch (typeInteractionGameObjectGeneric)
                {
                    case TypeInteractionGameObjectGeneric.Single:
                        gameObjectGeneric.SetActive(true);
                        break;
                    case TypeInteractionGameObjectGeneric.Multiple:
                        for (int i = 0; i < gameObjectsGeneric.Length; i++)
                        {
                            gameObjectsGeneric[i].SetActive(true);
                        }
                        
                        //This MonoBehaviour worked when the object is enabled
                        if (typeGenericActions != TypeGenericActions.GameObjects)
                        {
                            foreach (var mono in monoBehaviours)
                            {
                                mono.enabled = true;
                            }
                        }
                        break;
                    case TypeInteractionGameObjectGeneric.None:
                        GameLog.LogWarning("There arent options selected for generic",gameObject);
                        break;
                    default:  throw new ArgumentOutOfRangeException();
                }
            }

            if (useAudioGenericEnabled)
            {
                AudioSystemManager.PlayOnShot(audioGenericEnabledReference,transform.position);
            }
        }
        

        #region All Feel Event

        ///--------------Event Play---------------///
        public void FeelEvent(int value = 0,Color? color = null)
        {
            //VFX
            if (hasEffect)
            {
                if (useInstantiateManagerVfx)
                {
                    // The returned object is kept so NoFeelEvent can release it.
                    _objectVfxCreate = VfxPlayerManager.Instance.RequestEffect(effectPool, positionEffect.position, modeEffect, positionEffect);
                }
                else
                {
                    //Fatory VFX A//
                    _objectVfxCreate = vfxManager.RequestEffect(effectPool, positionEffect.position, modeEffect, positionEffect);
                }
            }
            
            //SOUND
            if (hasSound)
            {
                switch (typeGenericAudio)
                {
                    case TypeGenericAudio.OneShot:
                        AudioSystemManager.PlayOnShot(audioEffect, positionAudio.position);
                        break;
                    case TypeGenericAudio.Continue:
                        // The returned instance is kept for NoFeelEvent to stop. Unlike OneShot,
                        // no position is passed here.
                        _instanceAudio = AudioSystemManager.PlayInstance(audioEffect);
                        break;
                    default: throw new ArgumentOutOfRangeException();
                
                }
            }
            
            //INTERFACE
            if (hasInterfaceInteraction)
            {
                color ??= Color.white;
                // The result is kept for NoFeelEvent. No follow transform is passed, which fits
                // the InSite mode.
                _objectInterface = InterfaceManagerFactory.Instance.Request(objectPoolInterface,
                    positionInterface.position, ModeEffect.InSite,null,value,color);
            }

            //GAMEOBJECT 
            if (hasInvokeGameObjectInteraction)
            {
                if (useInstantiateManagerInvokeGameObject)
                {
                    switch (modeCreation)
                    {
                        case ModeCreateObject.Player:
                            // The spawn position is this component's transform, not a separate
                            // marker.
                            ObjectManagerPlayer.Instance.Request(effectInvokeGameObject, transform.position);
                            break;
                        case ModeCreateObject.Level:
                            LevelObjectsManage.Instance.Request(effectInvokeGameObject, transform.position);
                            break;
                        default:  throw new ArgumentOutOfRangeException();
                    }
                }
                else
                { 
                    //Fatory objects B//
                    objectManageGeneric.Request(effectInvokeGameObject, transform.position);
                }
            }
            
            //GENERIC ACTIONS OBJECTS
            if (useFeelGenericObject)
            {
                switch (FeelGameObjectGenericType)
                {
                    case FeelGameObjectGeneric.Single:
                        // Flips each object, the same step NoFeelEvent takes to undo it.
                        feelGenericObject.gameObject.SetActive( !feelGenericObject.activeSelf);
                        break;
                    case FeelGameObjectGeneric.Multiple:
                        foreach (var feel in feelGenericObjects)
                        {
                            feel.gameObject.SetActive( !feel.activeSelf);
                        }
                        break;
                    default:  throw new ArgumentOutOfRangeException();
                
                }
            }
        }

        #endregion
    }
}
