// Stand-in for DOTween's DG.Tweening.Core namespace: the getter/setter delegates a tweener reads and writes its
// value through, the DOTweenAnimation type enum, and the manager that advances every running tween once per
// frame on UnityEngine.EngineLoop.Tweens (scaled Time.deltaTime).
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public enum DOTweenAnimationType
    {
        None,
        Move,
        LocalMove,
        Rotate,
        LocalRotate,
        Scale
    }

    internal static class TweenManager
    {
        private static readonly List<Tween> Running = new List<Tween>();

        internal static void Add(Tween t)
        {
            // Re-subscribing each time keeps exactly one subscription, also after the loop dropped its handlers.
            EngineLoop.Tweens -= Update;
            EngineLoop.Tweens += Update;
            Running.Add(t);
        }

        internal static void Remove(Tween t) => Running.Remove(t);

        internal static Tween[] All() => Running.ToArray();

        private static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in Running.ToArray())
            {
                if (t.active && t.isPlaying && t.parent == null) t.Tick(dt);
            }
            Running.RemoveAll(t => !t.active || t.parent != null);
        }
    }
}
