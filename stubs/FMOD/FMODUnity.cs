// Stand-in for the FMOD for Unity integration (FMODUnity): EventReference, RuntimeManager (buses by path, event
// instances, one-shots) and the StudioEventEmitter component, over the FMOD.Studio stand-in. Nothing is played.
using System;
using System.Collections.Generic;
using FMOD.Studio;
using UnityEngine;

namespace FMODUnity
{
    /// <summary>Which event to play, as stored in the inspector.</summary>
    [Serializable]
    public struct EventReference
    {
        public string Path;
    }

    public static class RuntimeManager
    {
        private static readonly Dictionary<string, Bus.State> Buses = new Dictionary<string, Bus.State>();

        /// <summary>The bus at this path; every call with the same path returns a handle to the same bus.</summary>
        public static Bus GetBus(string path)
        {
            lock (Buses)
            {
                if (!Buses.TryGetValue(path, out var state))
                {
                    state = new Bus.State { Path = path };
                    Buses[path] = state;
                }
                return new Bus(state);
            }
        }

        public static EventInstance CreateInstance(EventReference eventReference)
        {
            return new EventInstance(new EventInstance.State { Path = eventReference.Path });
        }

        /// <summary>Starts a fire-and-forget instance at the position and releases it, as a one-shot does.</summary>
        public static void PlayOneShot(EventReference eventReference, Vector3 position = new Vector3())
        {
            var instance = new EventInstance(new EventInstance.State { Path = eventReference.Path, Position = position });
            instance.start();
            instance.release();
        }
    }

    public class StudioEventEmitter : MonoBehaviour
    {
        public EventReference EventReference;

        // Nothing here starts an emitter (no Play), so there is never an instance to stop.
        public void Stop()
        {
        }
    }
}
