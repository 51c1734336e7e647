/*
 * Drives the FMOD mixer from one scene instance. Awake looks up five buses by path, and Start
 * restores each bus's saved volume, mute and pause state and then starts the ambience event.
 * Volumes and pause flags go through PersistencePlayerPrefs, while mute flags are "0"/"1" strings
 * in the player data JSON folder, so the two kinds of state live in different stores. Mute and
 * Pause toggle the stored flag and apply it to the bus; SetVolume only applies a volume and
 * SaveVolume only stores one. Instances made through CreateInstance and emitters set up through
 * InitializeEventEmitter are tracked so OnDestroy can stop them.
 */
using System;
using System.Collections.Generic;
using RaldaLor.Scripts.GeneralSystem.PersistenceBuild.Persistence.PlayerPrefsData;
using RaldaLor.Scripts.UtilsBuild;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;
using GameLog = RaldaLor.Scripts.UtilsBuild.GameLog;

// ReSharper disable Unity.InefficientPropertyAccess

namespace RaldaLor.Scripts.GeneralSystem.SystemSettingsBuild.SystemAudioBuild
{
    public class AudioSystemManager : MonoBehaviour
    {
        #region Variables
        
        /// <summary>
        /// Set by the first Awake; static helpers such as PlayInstance reach the tracked lists
        /// through it.
        /// </summary>
        public static AudioSystemManager Instance { get; set; } 

        /// <summary>
        /// "bus:/" is the FMOD master bus; the other paths name buses in the FMOD Studio project.
        /// </summary>
        private const string MasterPath = "bus:/";
        private const string MusicPath = "bus:/Music";
        private const string AmbiencePath = "bus:/Ambience";
        private const string SfxPath = "bus:/SFX";
        private const string VoicePath = "bus:/Voice";

        /// <summary>
        /// Key prefixes joined with the enum name, so the music bus mute flag is stored under
        /// "MuteAudioSettingsMusicBus".
        /// </summary>
        private const string PauseAudioId = "PausedAudioSettings";
        private const string MuteAudioId =  "MuteAudioSettings";
        
        /// <summary>
        /// Ambience event that Start begins playing.
        /// </summary>
        public EventReference audioAmbience;

        private Bus _ambienceBus;

        private EventInstance _ambienceEventInstance;

        private Bus _masterBus;
        private Bus _musicBus;

        private EventInstance _musicEventInstance;
        /// <summary>
        /// Every instance made through CreateInstance, kept so CleanUp can stop and release them on
        /// destroy; entries are never removed.
        /// </summary>
        private readonly List<EventInstance> _eventInstances = new();
        /// <summary>
        /// Emitters registered by InitializeEventEmitter, stopped by CleanUp.
        /// </summary>
        private readonly List<StudioEventEmitter> _eventEmitters = new();
        private Bus _sfxBus;
        private Bus _voiceBus;
       
        #endregion
        
        #region Methods unity common
        
        private void Awake()
        {
            // First-run check: while the "AudioSystemManager" flag reads 0, every bus volume is
            // saved at full (1). The flag is then set to 1 so later launches keep the player's
            // volumes.
            if (PersistencePlayerPrefs.LoadPrefsInt("AudioSystemManager")==0)
            {
                SaveVolume(AudioOptions.MasterBus,1f);
                SaveVolume(AudioOptions.AmbienceBus,1f);
                SaveVolume(AudioOptions.SfxBus,1f);
                SaveVolume(AudioOptions.MusicBus,1f);
                SaveVolume(AudioOptions.Voice,1f);
                
                PersistencePlayerPrefs.SavePrefsInt("AudioSystemManager",1);
            }
            
            // A second instance logs an error but still runs the rest of Awake, fetching its own
            // bus handles while Instance keeps pointing at the first.
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                GameLog.LogError("Duplicate instance, please fix it",gameObject);
            }
            
            // Mute, Pause, SetVolume and the Start restore all use these handles, so they depend
            // on Awake having run.
            _masterBus = RuntimeManager.GetBus(MasterPath);
            _musicBus = RuntimeManager.GetBus(MusicPath);
            _ambienceBus = RuntimeManager.GetBus(AmbiencePath);
            _sfxBus = RuntimeManager.GetBus(SfxPath);
            _voiceBus = RuntimeManager.GetBus(VoicePath);
        }

        private void Start()
        {
            // Settings are applied before ambience starts, so the event begins on buses already at
            // their saved volume, mute and pause state.
            LoadAudioWithSettingsSave();
            SetAudioAmbience(audioAmbience);
        }
        
        #endregion
        
        #region Methods this class

        public void LoadAudioWithSettingsSave()
        {
            // The 0 fallback would silence a bus with no stored volume; after the first-run block
            // in Awake each volume key holds a value.
            SetVolume(AudioOptions.MasterBus, PersistencePlayerPrefs.LoadPrefsFloat(AudioOptions.MasterBus.ToString(), 0f));
            SetVolume(AudioOptions.MusicBus, PersistencePlayerPrefs.LoadPrefsFloat(AudioOptions.MusicBus.ToString(), 0f));
            SetVolume(AudioOptions.SfxBus, PersistencePlayerPrefs.LoadPrefsFloat(AudioOptions.SfxBus.ToString(), 0f));
            SetVolume(AudioOptions.AmbienceBus, PersistencePlayerPrefs.LoadPrefsFloat(AudioOptions.AmbienceBus.ToString(), 0f));
            SetVolume(AudioOptions.Voice, PersistencePlayerPrefs.LoadPrefsFloat(AudioOptions.Voice.ToString(), 0f));
            
            // The stored mute and pause flags are applied too, so a bus kept muted or paused stays so.
            _masterBus.setMute(GetAudioMuteState(AudioOptions.MasterBus));
            _musicBus.setMute(GetAudioMuteState(AudioOptions.MusicBus));
            _sfxBus.setMute(GetAudioMuteState(AudioOptions.SfxBus));
            _ambienceBus.setMute(GetAudioMuteState(AudioOptions.AmbienceBus));
            _voiceBus.setMute(GetAudioMuteState(AudioOptions.Voice));
            _masterBus.setPaused(GetAudioPauseState(AudioOptions.MasterBus));
            _musicBus.setPaused(GetAudioPauseState(AudioOptions.MusicBus));
            _sfxBus.setPaused(GetAudioPauseState(AudioOptions.SfxBus));
            _ambienceBus.setPaused(GetAudioPauseState(AudioOptions.AmbienceBus));
            _voiceBus.setPaused(GetAudioPauseState(AudioOptions.Voice));
        }
        
        public void Mute(AudioOptions muteOptions)
        {
            // A missing JSON entry counts as "0", unmuted. The flag flips: "0" mutes the bus and
            // stores "1", and any other stored text unmutes it and stores "0".
            var muteState = Helpers.ReadDataFromJson(FolderEnum.PlayerDataFolder, MuteAudioId + muteOptions) ?? "0";

            bool mute;
            if (muteState == "0")
            {
                mute = true;
                muteState = "1";
            }
            else
            {
                mute = false;
                muteState = "0";
            }
            
            // The new flag is saved before the switch, so for a value outside the five cases it is
            // stored even though the call then throws.
            Helpers.SaveDataToJson(muteState,FolderEnum.PlayerDataFolder, MuteAudioId + muteOptions);

            switch (muteOptions)
            {
                case AudioOptions.MasterBus:
                    _masterBus.setMute(mute);
                    break;
                case AudioOptions.MusicBus:
                    _musicBus.setMute(mute);
                    break;
                case AudioOptions.SfxBus:
                    _sfxBus.setMute(mute);
                    break;
                case AudioOptions.AmbienceBus:
                    _ambienceBus.setMute(mute);
                    break;
                case AudioOptions.Voice:
                    _voiceBus.setMute(mute);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(muteOptions), muteOptions, null);
            }
        }

        /// <summary>
        /// Applies the volume to the live bus only; pair it with SaveVolume to keep it across
        /// launches. FMOD bus volume is a linear level, with 1 as full.
        /// </summary>
        public void SetVolume(AudioOptions audioVolume, float volume)
        {
            switch (audioVolume)
            {
                case AudioOptions.MasterBus:
                    _masterBus.setVolume(volume);
                    break;
                case AudioOptions.MusicBus:
                    _musicBus.setVolume(volume);
                    break;
                case AudioOptions.SfxBus:
                    _sfxBus.setVolume(volume);
                    break;
                case AudioOptions.AmbienceBus:
                    _ambienceBus.setVolume(volume);
                    break;
                case AudioOptions.Voice:
                    _voiceBus.setVolume(volume);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(audioVolume), audioVolume, null);
            }
        }
        
        public static void SaveVolume(AudioOptions audioOptions, float volume)
        {
            // Stored under the enum name, e.g. "MusicBus", which is the same key
            // LoadAudioWithSettingsSave and GetVolumeSaved read.
            PersistencePlayerPrefs.SavePrefsFloat(audioOptions.ToString(), volume);
        }
        
        public static float GetVolumeSaved(AudioOptions audioVolume)
        {
            // Unlike LoadAudioWithSettingsSave, a missing value here reads as full volume (1).
            return PersistencePlayerPrefs.LoadPrefsFloat(audioVolume.ToString(), 1f);
        }

        public static bool GetAudioPauseState(AudioOptions audioOptions)
        {
            // Convert.ToBoolean gives true for any nonzero stored int.
            return Convert.ToBoolean(PersistencePlayerPrefs.LoadPrefsInt(PauseAudioId + audioOptions));
        }

        public static bool GetAudioMuteState(AudioOptions muteOptions)
        {
            var muteState = Helpers.ReadDataFromJson(FolderEnum.PlayerDataFolder, MuteAudioId + muteOptions) ?? "0";
            // Any stored text other than "0" counts as muted, and a missing entry counts as
            // unmuted.
            return muteState != "0";
        }
        
        public void Pause(AudioOptions audioOptions)
        {
            // Toggles the state: the opposite of the stored flag is applied to the bus and then
            // stored as 1 or 0. Example: stored 0 pauses the bus and stores 1.
            var paused = Convert.ToBoolean(PersistencePlayerPrefs.LoadPrefsInt(PauseAudioId + audioOptions));

            switch (audioOptions)
            {
                case AudioOptions.MasterBus:
                    _masterBus.setPaused(!paused);
                    break;
                case AudioOptions.MusicBus:
                    _musicBus.setPaused(!paused);
                    break;
                case AudioOptions.SfxBus:
                    _sfxBus.setPaused(!paused);
                    break;
                case AudioOptions.AmbienceBus:
                    _ambienceBus.setPaused(!paused);
                    break;
                case AudioOptions.Voice:
                    _voiceBus.setPaused(!paused);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(audioOptions), audioOptions, null);
            }

            // Saved after the switch, so an unknown option throws before anything is stored,
            // unlike Mute.
            PersistencePlayerPrefs.SavePrefsInt(PauseAudioId + audioOptions, Convert.ToInt16(!paused));
        }

        public void SetAudioAmbience(EventReference ambienceEventReference)
        {
            // Created through CreateInstance so CleanUp stops it. The field now points at the new
            // instance, and SetAmbienceParameter acts only on that one.
            _ambienceEventInstance = CreateInstance(ambienceEventReference);
            _ambienceEventInstance.start();
        }

        public void SetAudioMusic(EventReference musicEventReference)
        {
            // Same as ambience; SetMusicArea targets this instance.
            _musicEventInstance = CreateInstance(musicEventReference);
            _musicEventInstance.start();
        }

        public void SetAmbienceParameter(string parameterName, float parameterValue)
        {
            _ambienceEventInstance.setParameterByName(parameterName, parameterValue);
        }

        public void SetMusicArea(MusicArea musicArea)
        {
            // The MusicArea value is cast to float and sent as the event's "area" parameter, so
            // enum values must line up with the parameter values in the FMOD event.
            _musicEventInstance.setParameterByName("area", (float) musicArea);
        }

        public static void PlayOnShot(EventReference sound, Vector3 worldPos)
        {
            // Fire-and-forget at a world position; it is not tracked, so CleanUp does not touch
            // it.
            RuntimeManager.PlayOneShot(sound, worldPos);
        }

        /// <summary>
        /// Starts a sound that keeps playing until StopInstance; it is created through the
        /// instance's CreateInstance, so CleanUp also stops it.
        /// </summary>
        public static EventInstance PlayInstance(EventReference sound)
        {
            // Reads the static Instance, so this throws NullReferenceException if no manager has
            // run Awake.
            var eventInstance = Instance.CreateInstance(sound);
            eventInstance.start();

            return eventInstance;
        }

        public static void StopInstance(EventInstance eventInstance)
        {
            // Fades out under the event's own settings and then releases the handle; the instance
            // stays in _eventInstances.
            eventInstance.stop(STOP_MODE.ALLOWFADEOUT);
            eventInstance.release();
        }

        public EventInstance CreateInstance(EventReference eventReference)
        {
            var eventInstance = RuntimeManager.CreateInstance(eventReference);
            _eventInstances.Add(eventInstance);

            return eventInstance;
        }

        public StudioEventEmitter InitializeEventEmitter(EventReference eventReference, GameObject emitterGameObject)
        {
            // The object must already carry a StudioEventEmitter. The reference is assigned here,
            // but the emitter is not started.
            var emitter = emitterGameObject.GetComponent<StudioEventEmitter>();
            emitter.EventReference = eventReference;

            _eventEmitters.Add(emitter);

            return emitter;
        }

        private bool IsSoundPlaying(EventInstance eventInstance)
        {
            // An invalid or released handle counts as not playing. Only PLAYING counts, so
            // starting or stopping states return false.
            if (!eventInstance.isValid())
            {
                return false;
            }
            eventInstance.getPlaybackState(out var state);
            return state == PLAYBACK_STATE.PLAYING;
        }

        private void OnDestroy()
        {
            CleanUp();
        }

        private void CleanUp()
        {
            // Tracked instances are cut off immediately, without fade, and released; each emitter
            // then gets Stop.
            foreach (var eventInstance in _eventInstances)
            {
                eventInstance.stop(STOP_MODE.IMMEDIATE);
                eventInstance.release();
            }

            foreach (var emitter in _eventEmitters)
            {
                emitter.Stop();
            }
        }
        
        #endregion
    }
}
