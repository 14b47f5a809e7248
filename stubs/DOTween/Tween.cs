// Small working replacement for the tween library the game calls (DG.Tweening): real interpolation
// over time, driven by the engine's frame loop through a runner component on a kept object. A tween
// takes its start value when it starts playing; SetUpdate(true) runs it on unscaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad,
        Linear,
        InCubic,
        InQuart,
        OutQuart,
        InExpo,
    }

    public abstract class Tween
    {
        internal float m_Duration;
        internal float m_Elapsed;
        internal bool m_Started;
        internal bool m_Completed;
        internal bool m_Killed;
        internal bool m_Unscaled;
        internal bool m_InSequence;
        internal Ease m_Ease = Ease.OutQuad;
        internal object m_Id;
        internal TweenCallback m_OnStart;
        internal TweenCallback m_OnComplete;

        /// <summary>Moves the tween to time t of its own, firing start and completion once.</summary>
        internal void Goto(float t)
        {
            if (m_Killed || m_Completed) return;
            if (!m_Started)
            {
                m_Started = true;
                Begin();
                m_OnStart?.Invoke();
                if (m_Killed) return;
            }
            m_Elapsed = Math.Min(t, m_Duration);
            Apply(m_Duration <= 0f ? 1f : m_Elapsed / m_Duration);
            if (!m_Killed && t >= m_Duration)
            {
                m_Completed = true;
                m_OnComplete?.Invoke();
            }
        }

        internal virtual void Begin() { }
        internal abstract void Apply(float fraction);
        internal virtual bool TargetGone { get { return false; } }

        internal void Kill()
        {
            m_Killed = true;
        }
    }

    /// <summary>One value from its start to an end value.</summary>
    public class Tweener : Tween
    {
        private readonly UnityEngine.Object m_Target;
        private readonly Action m_Capture;
        private readonly Action<float> m_Set;

        internal Tweener(UnityEngine.Object target, float duration, Action capture, Action<float> set)
        {
            m_Target = target;
            m_Duration = duration;
            m_Capture = capture;
            m_Set = set;
        }

        internal override void Begin() { m_Capture(); }
        internal override void Apply(float fraction) { m_Set(Easing.Evaluate(m_Ease, fraction)); }
        internal override bool TargetGone { get { return m_Target is not null && !m_Target; } }
    }

    /// <summary>Waits out its duration, then completes.</summary>
    internal class Delay : Tween
    {
        internal Delay(float duration) { m_Duration = duration; }
        internal override void Apply(float fraction) { }
    }

    public class Sequence : Tween
    {
        private class Item
        {
            public float At;
            public Tween Tween;
            public TweenCallback Callback;
            public bool Done;
        }

        private readonly List<Item> m_Items = new List<Item>();
        private float m_LastStart;

        internal Sequence() { }

        private Sequence Add(Item item)
        {
            m_Items.Add(item);
            if (item.Tween != null)
            {
                item.Tween.m_InSequence = true;
                m_Duration = Math.Max(m_Duration, item.At + item.Tween.m_Duration);
            }
            return this;
        }

        public Sequence Append(Tween t)
        {
            m_LastStart = m_Duration;
            return Add(new Item { At = m_Duration, Tween = t });
        }

        public Sequence Join(Tween t)
        {
            return Add(new Item { At = m_LastStart, Tween = t });
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            return Add(new Item { At = m_Duration, Callback = callback });
        }

        public Sequence AppendInterval(float interval)
        {
            m_Duration += interval;
            return this;
        }

        internal override void Apply(float fraction)
        {
            float now = m_Elapsed;
            foreach (Item item in m_Items.ToArray())
            {
                if (m_Killed) return;
                if (item.Done || now < item.At) continue;
                if (item.Callback != null)
                {
                    item.Done = true;
                    item.Callback();
                }
                else
                {
                    item.Tween.Goto(now - item.At);
                    item.Done = item.Tween.m_Completed || item.Tween.m_Killed;
                }
            }
        }
    }

    internal static class Easing
    {
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InCubic: return t * t * t;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: return 1f - (float)Math.Pow(1f - t, 4);
                case Ease.InExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
                default: return 1f - (1f - t) * (1f - t);
            }
        }
    }

    /// <summary>Advances every playing tween once a frame.</summary>
    internal class DOTweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Advance();
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> s_Tweens = new List<Tween>();
        private static DOTweenRunner s_Runner;

        public static void Init()
        {
            EnsureRunner();
        }

        private static void EnsureRunner()
        {
            if (s_Runner) return;
            // A new world: tweens of the old one are gone with it.
            s_Tweens.Clear();
            GameObject go = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(go);
            s_Runner = go.AddComponent<DOTweenRunner>();
        }

        internal static T Play<T>(T tween) where T : Tween
        {
            EnsureRunner();
            s_Tweens.Add(tween);
            return tween;
        }

        internal static void Advance()
        {
            foreach (Tween t in s_Tweens.ToArray())
            {
                if (t.m_InSequence || t.m_Killed || t.m_Completed || t.TargetGone)
                {
                    s_Tweens.Remove(t);
                    continue;
                }
                t.Goto(t.m_Elapsed + (t.m_Unscaled ? Time.unscaledDeltaTime : Time.deltaTime));
                if (t.m_Completed || t.m_Killed) s_Tweens.Remove(t);
            }
        }

        public static Sequence Sequence()
        {
            return Play(new Sequence());
        }

        /// <summary>Kills every tween with this id; returns how many.</summary>
        public static int Kill(object id)
        {
            int count = 0;
            foreach (Tween t in s_Tweens)
            {
                if (!t.m_Killed && Equals(t.m_Id, id))
                {
                    t.Kill();
                    count++;
                }
            }
            return count;
        }

        internal static Tweener To(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float end)
        {
            float start = 0f;
            return Play(new Tweener(target, duration, () => start = get(), f => set(start + (end - start) * f)));
        }

        internal static Tweener ToVector(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            Vector3 start = Vector3.zero;
            return Play(new Tweener(target, duration, () => start = get(), f => set(start + (end - start) * f)));
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tween t = DOTween.Play(new Delay(delay));
            t.m_Unscaled = ignoreTimeScale;
            t.m_OnComplete = callback;
            return t;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.m_Ease = ease; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.m_Unscaled = isIndependentUpdate; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.m_Id = id; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.m_OnStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.m_OnComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform t, Vector3 end, float duration)
        {
            return DOTween.ToVector(t, duration, () => t.position, v => t.position = v, end);
        }

        public static Tweener DOMoveY(this Transform t, float end, float duration)
        {
            return DOTween.To(t, duration, () => t.position.y, f => { Vector3 p = t.position; p.y = f; t.position = p; }, end);
        }

        public static Tweener DOMoveZ(this Transform t, float end, float duration)
        {
            return DOTween.To(t, duration, () => t.position.z, f => { Vector3 p = t.position; p.z = f; t.position = p; }, end);
        }

        public static Tweener DOScale(this Transform t, float end, float duration)
        {
            return DOTween.ToVector(t, duration, () => t.localScale, v => t.localScale = v, Vector3.one * end);
        }

        public static Tweener DOScaleX(this Transform t, float end, float duration)
        {
            return DOTween.To(t, duration, () => t.localScale.x, f => t.localScale = new Vector3(f, t.localScale.y, t.localScale.z), end);
        }

        public static Tweener DOScaleY(this Transform t, float end, float duration)
        {
            return DOTween.To(t, duration, () => t.localScale.y, f => t.localScale = new Vector3(t.localScale.x, f, t.localScale.z), end);
        }

        public static Tweener DOLocalRotateQuaternion(this Transform t, Quaternion end, float duration)
        {
            Quaternion start = Quaternion.identity;
            return DOTween.Play(new Tweener(t, duration, () => start = t.localRotation, f => t.localRotation = Quaternion.Slerp(start, end, f)));
        }

        public static Tweener DOFieldOfView(this Camera c, float end, float duration)
        {
            return DOTween.To(c, duration, () => c.fieldOfView, f => c.fieldOfView = f, end);
        }

        public static Tweener DOAnchorPosY(this RectTransform r, float end, float duration)
        {
            return DOTween.To(r, duration, () => r.anchoredPosition.y, f => r.anchoredPosition = new Vector2(r.anchoredPosition.x, f), end);
        }

        public static Tweener DOFade(this CanvasGroup g, float end, float duration)
        {
            return DOTween.To(g, duration, () => g.alpha, f => g.alpha = f, end);
        }

        public static Tweener DOFillAmount(this Image i, float end, float duration)
        {
            return DOTween.To(i, duration, () => i.fillAmount, f => i.fillAmount = f, end);
        }
    }
}
