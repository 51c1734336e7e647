// Stand-in for Unity's ScriptableObject (engine core module): a data object created with CreateInstance, which
// calls its Awake and OnEnable (found by name, private or public); Destroy calls its OnDisable and OnDestroy.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)CreateRaw(type);
            so.RunCreateMessages();
            return so;
        }

        internal void RunCreateMessages()
        {
            MonoBehaviour.Call(MonoBehaviour.FindMessage(GetType(), "Awake"), this);
            MonoBehaviour.Call(MonoBehaviour.FindMessage(GetType(), "OnEnable"), this);
        }

        internal void RunDestroyMessages()
        {
            MonoBehaviour.Call(MonoBehaviour.FindMessage(GetType(), "OnDisable"), this);
            MonoBehaviour.Call(MonoBehaviour.FindMessage(GetType(), "OnDestroy"), this);
        }
    }
}
