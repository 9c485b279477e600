// Stand-in for DOTween's DG.Tweening.Tweener (DOTween can't be had here): moves one value of a target
// from what it is when the tween starts to its end value, eased out as DOTween's default ease is.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        readonly UnityEngine.Object m_target;
        readonly float m_duration;
        readonly Func<Action<float>> m_startup;
        Action<float> m_apply;

        // startup reads the start value and returns what applies a fraction of the way to the end.
        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> startup)
        {
            m_target = target;
            m_duration = duration;
            m_startup = startup;
            DOTween.Add(this);
        }

        internal override float Duration
        {
            get { return m_duration; }
        }

        internal override void Goto(float elapsed)
        {
            // As in DOTween's safe mode, a destroyed target is left alone.
            if (m_target == null)
                return;
            if (m_apply == null)
                m_apply = m_startup();
            float t = m_duration <= 0f ? 1f : System.Math.Min(elapsed / m_duration, 1f);
            m_apply(t * (2f - t));
        }
    }
}
