// Stand-in for the Unity engine: the UI tweens that the game's Unity UI carries in UnityEngine.UI
// (TweenMain and its kinds). A tween runs on the player loop: after its delay it moves a factor
// from 0 to 1 over its duration (Once, Loop or PingPong), applies the value between from and to,
// and invokes OnFinished when a Once tween ends.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class TweenMain : MonoBehaviour
    {
        public enum Style
        {
            Once = 0,
            Loop = 1,
            PingPong = 2
        }

        public Style style = Style.Once;
        public float duration = 1f;
        public float delay;
        public UnityEvent OnFinished = new UnityEvent();

        [System.NonSerialized] float m_elapsed;
        [System.NonSerialized] int m_direction = 1;
        [System.NonSerialized] float m_factor;

        public float tweenFactor { get { return m_factor; } }

        /// <summary>Applies the value at a factor between 0 (from) and 1 (to).</summary>
        protected abstract void OnUpdate(float factor);

        void Update()
        {
            m_elapsed += Time.deltaTime;
            if (m_elapsed < delay) return;
            float t = duration <= 0f ? 1f : (m_elapsed - delay) / duration;
            bool finished = false;
            switch (style)
            {
                case Style.Once:
                    if (t >= 1f) { t = 1f; finished = true; }
                    break;
                case Style.Loop:
                    t -= Mathf.Floor(t);
                    break;
                case Style.PingPong:
                    t = Mathf.PingPong(t, 1f);
                    break;
            }
            m_factor = m_direction > 0 ? t : 1f - t;
            OnUpdate(m_factor);
            if (finished)
            {
                enabled = false;
                OnFinished.Invoke();
            }
        }

        public void Play() { Play(true); }

        public void Play(bool forward)
        {
            m_direction = forward ? 1 : -1;
            enabled = true;
        }

        public void PlayForward() { Play(true); }

        public void PlayReverse() { Play(false); }

        public void ResetToBeginning()
        {
            m_elapsed = 0f;
            m_factor = m_direction > 0 ? 0f : 1f;
            OnUpdate(m_factor);
        }
    }

    /// <summary>A tween that only moves its factor, for code that reads the factor itself.</summary>
    public class TweenFactor : TweenMain
    {
        public float Factor { get { return tweenFactor; } }

        public bool IsFinished { get { return style == Style.Once && tweenFactor >= 1f; } }

        protected override void OnUpdate(float factor) { }
    }

    public class TweenPos : TweenMain
    {
        public Vector3 from;
        public Vector3 to;

        protected override void OnUpdate(float factor) { transform.localPosition = Vector3.LerpUnclamped(from, to, factor); }
    }

    /// <summary>Moves a RectTransform's anchored position.</summary>
    public class TweenPos2 : TweenMain
    {
        public Vector3 from;
        public Vector3 to;

        protected override void OnUpdate(float factor)
        {
            var rt = transform as RectTransform;
            if (rt != null) rt.anchoredPosition3D = Vector3.LerpUnclamped(from, to, factor);
        }
    }

    public class TweenScale : TweenMain
    {
        public Vector3 from = Vector3.one;
        public Vector3 to = Vector3.one;

        protected override void OnUpdate(float factor) { transform.localScale = Vector3.LerpUnclamped(from, to, factor); }
    }

    public class TweenColor : TweenMain
    {
        public Color from = Color.white;
        public Color to = Color.white;

        protected override void OnUpdate(float factor)
        {
            var c = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor, from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
            foreach (var g in GetComponents<Graphic>()) g.color = c;
        }
    }

    public class TweenCGAlpha : TweenMain
    {
        public float from = 1f;
        public float to = 1f;

        protected override void OnUpdate(float factor)
        {
            var group = GetComponent<CanvasGroup>();
            if (group != null) group.alpha = Mathf.LerpUnclamped(from, to, factor);
        }
    }
}
