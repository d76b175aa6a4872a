// Stand-in for DOTween (DG.Tweening): tweens advance in the engine's frame (scaled time unless SetUpdate(true)), apply eased values, loop, yoyo and complete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
        OutQuad,
        InOutQuad,
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public class Tween
    {
        private static readonly List<Tween> s_tweens = new List<Tween>();

        static Tween()
        {
            EngineLoop.onTweenStep += step;
        }

        private readonly object m_target;
        private readonly Action m_captureStart;
        private readonly Action<float> m_apply;
        private readonly float m_duration;
        private float m_elapsed;
        private int m_completedLoops;
        private bool m_started;

        protected Ease m_ease = Ease.OutQuad;
        protected int m_loops = 1;
        protected LoopType m_loopType = LoopType.Restart;
        protected bool m_isIndependentUpdate;
        protected TweenCallback m_onComplete;

        public bool isPlaying { get; private set; }
        public bool isKilled { get; private set; }

        internal Tween(object target, float duration, Action captureStart, Action<float> apply)
        {
            m_target = target;
            m_duration = duration;
            m_captureStart = captureStart;
            m_apply = apply;
            isPlaying = true;
            s_tweens.Add(this);
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Restart()
        {
            if (isKilled)
                return;
            m_elapsed = 0f;
            m_completedLoops = 0;
            if (m_started)
                m_apply(0f);
            isPlaying = true;
        }

        public void Kill()
        {
            isKilled = true;
            isPlaying = false;
            s_tweens.Remove(this);
        }

        internal static void killTarget(object target)
        {
            foreach (var tween in s_tweens.ToArray())
            {
                if (ReferenceEquals(tween.m_target, target))
                    tween.Kill();
            }
        }

        private static void step(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var tween in s_tweens.ToArray())
            {
                if (!tween.isKilled && tween.isPlaying)
                    tween.advance(tween.m_isIndependentUpdate ? unscaledDeltaTime : deltaTime);
            }
        }

        private void advance(float deltaTime)
        {
            var unityTarget = m_target as UnityEngine.Object;
            if (m_target is UnityEngine.Object && unityTarget == null)
            {
                Kill();
                return;
            }
            if (!m_started)
            {
                m_started = true;
                m_captureStart();
            }
            m_elapsed += deltaTime;
            while (true)
            {
                bool backwards = m_loopType == LoopType.Yoyo && m_completedLoops % 2 == 1;
                if (m_elapsed < m_duration)
                {
                    float t = evaluate(m_ease, m_elapsed / m_duration);
                    m_apply(backwards ? 1f - t : t);
                    return;
                }
                m_apply(backwards ? 0f : 1f);
                ++m_completedLoops;
                if (m_loops >= 0 && m_completedLoops >= m_loops)
                    break;
                m_elapsed = m_duration > 0f ? m_elapsed - m_duration : 0f;
                if (m_duration <= 0f)
                    return;
            }
            Kill();
            if (m_onComplete != null)
                m_onComplete();
        }

        private static float evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad: return t * (2f - t);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                default: return t;
            }
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(object target, float duration, Action captureStart, Action<float> apply)
            : base(target, duration, captureStart, apply)
        {
        }

        public Tweener SetEase(Ease ease)
        {
            m_ease = ease;
            return this;
        }

        /// <summary>loops -1 repeats for ever.</summary>
        public Tweener SetLoops(int loops, LoopType loopType)
        {
            m_loops = loops;
            m_loopType = loopType;
            return this;
        }

        /// <summary>true runs the tween on unscaled time.</summary>
        public Tweener SetUpdate(bool isIndependentUpdate)
        {
            m_isIndependentUpdate = isIndependentUpdate;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            m_onComplete = action;
            return this;
        }
    }

    public static class DOTween
    {
        internal static Tweener to(object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            float start = 0f;
            return new Tweener(target, duration, () => start = getter(), t => setter(start + (endValue - start) * t));
        }

        /// <summary>
        /// In this stub only tweens whose target is this exact object are killed, and the result is
        /// always 0. DOTween also matches tweens by the id given to SetId, and it returns how many
        /// tweens it killed.
        /// </summary>
        public static int Kill(object targetOrId)
        {
            Tween.killTarget(targetOrId);
            return 0;
        }
    }
}
