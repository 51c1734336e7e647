// Stand-in for DOTween's tween types (DG.Tweening): Tween, Tweener (a value tweened from a start to an end through
// a getter/setter), Sequence (Append/Join of nested tweens), Ease and LoopType, the callbacks, and the settings
// that src chains (SetEase, SetDelay, SetLoops, OnComplete) plus Play/Pause. Tweens start on their own at the
// next frame, run over scaled frame time, loop (-1 = forever), fire OnComplete, and stop when their target object
// is destroyed.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate void TweenCallback<in T>(T value);

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease easeType = Ease.OutQuad;
        internal bool autoKill = true;
        internal bool active = true;
        internal bool isPlaying = true;
        internal Sequence parent;
        internal float sequenceStart;

        internal TweenCallback onComplete;

        private float _delayElapsed;
        private float _position;
        private int _loop = -1;
        private bool _startedUp, _reached, _completeFired;

        internal Tween()
        {
            TweenManager.Add(this);
        }

        // Time of all loops after the delay; infinite loops count once inside a sequence.
        internal float Span(bool nested) =>
            loops < 0 ? (nested ? duration : float.PositiveInfinity) : duration * Math.Max(loops, 1);

        internal bool Reached => _reached;

        internal bool Finished => _completeFired;

        private bool TargetGone() => target is UnityEngine.Object o && o == null;

        // One frame of a tween that is not inside a sequence.
        internal void Tick(float dt)
        {
            if (_delayElapsed < delay)
            {
                _delayElapsed += dt;
                if (_delayElapsed < delay) return;
                dt = _delayElapsed - delay;
            }
            Goto(_position + dt);
        }

        // Renders the tween at `position` (time after its delay, over all loops); fires OnComplete at the end.
        internal void Goto(float position)
        {
            if (!active) return;
            if (TargetGone())
            {
                KillNow();
                return;
            }
            _position = position;
            if (!_startedUp)
            {
                // Start values are read when the tween first plays (nested ones when the sequence reaches them).
                _startedUp = true;
                Startup();
            }
            _reached = true;

            bool done = duration <= 0f || position >= Span(parent != null);
            int loop;
            float local;
            if (duration <= 0f)
            {
                loop = 0;
                local = 0f;
            }
            else if (done)
            {
                loop = (loops < 0 ? 1 : Math.Max(loops, 1)) - 1;
                local = duration;
            }
            else
            {
                loop = (int)(position / duration);
                local = position - loop * duration;
            }

            if (_loop >= 0 && loop > _loop)
            {
                // Finish the loop that ended, then start the next from the beginning.
                RenderLoop(_loop, duration);
                Rewind();
            }
            _loop = loop;
            RenderLoop(loop, local);
            if (!active) return;

            if (done && !_completeFired)
            {
                _completeFired = true;
                if (parent == null) isPlaying = false;
                onComplete?.Invoke();
                if (autoKill && parent == null) KillNow();
            }
        }

        private void RenderLoop(int loop, float local)
        {
            bool backwards = loopType == LoopType.Yoyo && loop % 2 == 1;
            float time = backwards ? duration - local : local;
            Render(time, duration > 0f ? EaseCurve.Evaluate(easeType, time / duration) : 1f);
        }

        // Back to the start of a loop (a nested tween inside a looping sequence).
        internal void ResetPlayback()
        {
            _position = 0f;
            _loop = -1;
            _reached = false;
            _completeFired = false;
            if (active) Render(0f, 0f);
        }

        // Captures the start value (the first time the tween plays, after its delay).
        internal abstract void Startup();

        // Applies the value at `time` within one loop; `eased` is the eased fraction of the loop.
        internal abstract void Render(float time, float eased);

        internal virtual void Rewind()
        {
        }

        internal void KillNow()
        {
            if (!active) return;
            active = false;
            isPlaying = false;
            KillNested();
        }

        internal virtual void KillNested()
        {
        }
    }

    public abstract class Tweener : Tween
    {
    }

    // A value of type T tweened from its start (read at startup unless fixed) to an end value.
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> _getter;
        private readonly DOSetter<T> _setter;
        private readonly Func<T, T, float, T> _lerp;
        private readonly bool _fixedStart;
        private T _start;
        private readonly T _end;

        internal ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T end, float duration,
            Func<T, T, float, T> lerp)
        {
            _getter = getter;
            _setter = setter;
            _end = end;
            _lerp = lerp;
            this.duration = duration;
        }

        internal ValueTweener(T start, DOSetter<T> setter, T end, float duration, Func<T, T, float, T> lerp)
            : this(null, setter, end, duration, lerp)
        {
            _start = start;
            _fixedStart = true;
        }

        internal override void Startup()
        {
            if (!_fixedStart) _start = _getter();
        }

        internal override void Render(float time, float eased) => _setter(_lerp(_start, _end, eased));
    }

    public sealed class Sequence : Tween
    {
        private readonly List<Tween> _children = new List<Tween>();
        private float _lastInsert;

        internal Sequence()
        {
        }

        // Adds the tween after everything already in the sequence.
        public Sequence Append(Tween t) => Insert(duration, t);

        // Adds the tween at the start time of the last appended one, so both play together.
        public Sequence Join(Tween t) => Insert(_lastInsert, t);

        private Sequence Insert(float at, Tween t)
        {
            TweenManager.Remove(t);
            t.parent = this;
            t.isPlaying = true;
            t.sequenceStart = at + t.delay;
            _lastInsert = at;
            _children.Add(t);
            duration = Math.Max(duration, t.sequenceStart + t.Span(true));
            return this;
        }

        internal override void Startup()
        {
        }

        // Plays every nested tween that the sequence time has reached, in the order they were added.
        internal override void Render(float time, float eased)
        {
            foreach (Tween t in _children)
            {
                float local = time - t.sequenceStart;
                if (local < 0f || !t.active) continue;
                float span = t.Span(true);
                if (local >= span && t.Finished) continue;
                t.Goto(Math.Min(local, span));
            }
        }

        internal override void Rewind()
        {
            for (int i = _children.Count - 1; i >= 0; i--)
            {
                if (_children[i].Reached) _children[i].ResetPlayback();
            }
        }

        internal override void KillNested()
        {
            foreach (Tween t in _children) t.KillNow();
        }
    }
}
