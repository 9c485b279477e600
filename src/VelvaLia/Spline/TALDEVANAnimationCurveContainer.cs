/*
 * A Unity component that holds an animation curve with a clip name, duration and speed, all
 * editable in the Inspector. Assigning a curve through AnimCurve also recomputes the duration from
 * the curve's keys. The other properties read and write their fields directly.
 */
using System;
using UnityEngine;

namespace VelvaLia.Spline {
    public class TALDEVANAnimationCurveContainer : MonoBehaviour {

        /// <summary> Animation Curve representing the desired transition.
        [SerializeField]
        private AnimationCurve m_animCurve;

        /// <summary> String identifier of the clip (ie. "Idle", "Run", "Fly").
        [SerializeField]
        private string m_clipName;

        [SerializeField]
        private float m_duration;

        [SerializeField]
        private float m_speed = 1;

        public AnimationCurve AnimCurve {
            get { return m_animCurve; }
            set {
                m_animCurve = value;

                // Duration is recomputed only when the curve has at least two keys; otherwise the
                // previous value stays. For example, keys at 0.5 and 2.0 give 1.5. A curve edited
                // straight in the Inspector does not pass through here.
                if (m_animCurve != null && m_animCurve.length > 1) {
                    m_duration = m_animCurve.keys[m_animCurve.keys.Length - 1].time - m_animCurve.keys[0].time;
                }
            }
        }
        
        public string ClipName {
            get { return m_clipName; }
            set { m_clipName = value; }
        }

        public float Duration {
            get { return m_duration; }
            set { m_duration = value; }
        }

        public float Speed {
            get { return m_speed; }
            set { m_speed = value; }
        }
    }
}
