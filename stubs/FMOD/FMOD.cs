// Stand-in for the FMOD Studio low-level API (namespaces FMOD and FMOD.Studio): buses and event instances as a plain
// stand-in for the audio device. Buses keep their volume/mute/pause state (one shared state per bus path), event
// instances keep their playback state and parameters; nothing is played. Calls return RESULT.OK, or
// RESULT.ERR_INVALID_HANDLE on a handle that was never created or has been released.
using System.Collections.Generic;

namespace FMOD
{
    public enum RESULT
    {
        OK,
        ERR_INVALID_HANDLE
    }
}

namespace FMOD.Studio
{
    public enum PLAYBACK_STATE
    {
        PLAYING,
        STOPPED
    }

    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    /// <summary>A handle to a mixer bus; handles for the same path share one state.</summary>
    public struct Bus
    {
        internal sealed class State
        {
            public string Path;
            public float Volume = 1f;
            public bool Mute;
            public bool Paused;
        }

        private readonly State _state;

        internal Bus(State state)
        {
            _state = state;
        }

        public RESULT setVolume(float volume)
        {
            if (_state == null) return RESULT.ERR_INVALID_HANDLE;
            _state.Volume = volume;
            return RESULT.OK;
        }

        public RESULT getVolume(out float volume)
        {
            volume = _state?.Volume ?? 0f;
            return _state == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setMute(bool mute)
        {
            if (_state == null) return RESULT.ERR_INVALID_HANDLE;
            _state.Mute = mute;
            return RESULT.OK;
        }

        public RESULT getMute(out bool mute)
        {
            mute = _state != null && _state.Mute;
            return _state == null ? RESULT.ERR_INVALID_HANDLE : RESULT.OK;
        }

        public RESULT setPaused(bool paused)
        {
            if (_state == null) return RESULT.ERR_INVALID_HANDLE;
            _state.Paused = paused;
            return RESULT.OK;
        }
    }

    /// <summary>A handle to one playable instance of an event. The default handle is invalid.</summary>
    public struct EventInstance
    {
        internal sealed class State
        {
            public string Path;
            public PLAYBACK_STATE Playback = PLAYBACK_STATE.STOPPED;
            public bool Released;
            public UnityEngine.Vector3 Position;
            public readonly Dictionary<string, float> Parameters = new Dictionary<string, float>();
        }

        private readonly State _state;

        internal EventInstance(State state)
        {
            _state = state;
        }

        private bool Live => _state != null && !_state.Released;

        public bool isValid() => Live;

        public RESULT start()
        {
            if (!Live) return RESULT.ERR_INVALID_HANDLE;
            _state.Playback = PLAYBACK_STATE.PLAYING;
            return RESULT.OK;
        }

        /// <summary>Nothing is audible, so a fade-out has nothing to wait for: both modes stop at once.</summary>
        public RESULT stop(STOP_MODE mode)
        {
            if (!Live) return RESULT.ERR_INVALID_HANDLE;
            _state.Playback = PLAYBACK_STATE.STOPPED;
            return RESULT.OK;
        }

        public RESULT release()
        {
            if (!Live) return RESULT.ERR_INVALID_HANDLE;
            _state.Released = true;
            return RESULT.OK;
        }

        public RESULT getPlaybackState(out PLAYBACK_STATE state)
        {
            state = Live ? _state.Playback : PLAYBACK_STATE.STOPPED;
            return Live ? RESULT.OK : RESULT.ERR_INVALID_HANDLE;
        }

        public RESULT setParameterByName(string name, float value, bool ignoreseekspeed = false)
        {
            if (!Live) return RESULT.ERR_INVALID_HANDLE;
            _state.Parameters[name] = value;
            return RESULT.OK;
        }
    }
}
