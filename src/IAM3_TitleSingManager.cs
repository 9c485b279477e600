/*
 * Fires the "TitleSing" Animator trigger each time the signal named by m_singSignalName is sent,
 * for as long as this object exists.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class IAM3_TitleSingManager : MonoBehaviour {
    [SerializeField] private string m_singSignalName;
    private Animator m_animator;

    void Start() {
        m_animator = GetComponent<Animator> ();
        FenroRiaSignalManager.Instance.SubscribeToSignal(m_singSignalName, OnSing);
    }

    void OnDestroy() {
        // This passes the same name and handler used in Start, so this object's subscription is
        // removed.
        FenroRiaSignalManager.Instance.UnsubscribeToSignal(m_singSignalName, OnSing);
    }

    void OnSing() {
        m_animator.SetTrigger("TitleSing");
    }
}
