/*
 * Plays an Animator trigger and an optional sound when SplineEvalFinish is called. Start finds the
 * receiver object by name and caches its Animator, and each SplineEvalFinish call uses that cached
 * Animator.
 */
using UnityEngine;

public class IAM3_SplineFinishAnimTrigger : MonoBehaviour {
    [SerializeField] private string m_receiverName;
    [SerializeField] private string m_triggerName;
    [SerializeField] private string m_soundId;
    [SerializeField] private bool m_isRandomRange;
    private GameObject m_receiver;
    private Animator m_receiverAnimator;

    void Start() {
        // If no object has this name, or it has no Animator, the trigger step is skipped later,
        // but the sound step still runs.
        m_receiver = GameObject.Find(m_receiverName);
        if (null != m_receiver) {
            m_receiverAnimator = m_receiver.GetComponent<Animator>();
        }
    }

    void SplineEvalFinish(VelvaLia.Spline.TALDEVANSpline spline) {
        if (null != m_receiverAnimator) {
            m_receiverAnimator.ResetTrigger(m_triggerName);
            m_receiverAnimator.SetTrigger(m_triggerName);
        }
        if (!string.IsNullOrEmpty(m_soundId)) {
            if (m_isRandomRange) {
                // DontRequireReceiver means nothing happens if no component on this GameObject has
                // the named method.
                SendMessage("PlayRandomRangeSFX", m_soundId, SendMessageOptions.DontRequireReceiver);
            } else {
                SendMessage("PlaySFX", m_soundId, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
