/*
 * Shows a single Scrat that rides above a bomb object, driven by the "kScratBombActivated" signal.
 * The static s_activeScratID lets only one instance claim the first signal. A second signal to
 * that same instance stops the following and sets the "ScratBomb2" trigger. Update then starts the
 * scale-down animation and, once the scale reaches zero, hides the object and frees the claim.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class IAM3_Scrat_BombBrain : MonoBehaviour 
{
    private GameObject m_parent;
    private Animator m_animator;
    private bool m_scaleDown;
    private bool m_followParent;

    /// <summary>
    /// Shared by all instances; -1 means no Scrat is showing, and OnDestroy clears it if the
    /// destroyed instance held it.
    /// </summary>
    private static int s_activeScratID = -1;

    private void Start()
    {
        m_animator = GetComponent<Animator>();
        m_scaleDown = false;
        m_followParent = true;

        gameObject.SetActive(false);

        FenroRiaSignalManager.Instance.SubscribeToSignal<GameObject> ("kScratBombActivated", OnBombActivated);
    }


    private void OnDestroy() {
        FenroRiaSignalManager.Instance.UnsubscribeToSignal<GameObject> ("kScratBombActivated", OnBombActivated);
        if (s_activeScratID == gameObject.GetInstanceID())
        {
            s_activeScratID = -1;
        }
    }

    private void Update()
    {
        if (m_parent != null && m_followParent)
        {
            gameObject.transform.position = m_parent.transform.position;
            // Position snaps to the parent each frame before the offset is applied, so the -7.5
            // shift in x and the y of 900 never accumulate.
            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x - 7.5f, 900, gameObject.transform.localPosition.z);
        }
        else if (!m_scaleDown)
        {
            m_scaleDown = true;
            m_animator.SetTrigger ("ScaleDown");
        }
        else if (m_scaleDown)
        {   
            // Exact zero relies on the ScaleDown animation ending at zero scale; until it does,
            // the claim stays held.
            if (gameObject.transform.localScale.magnitude == 0f)
            {
                m_scaleDown = false;
                gameObject.SetActive(false);
                s_activeScratID = -1;
            }
        }
    }

    private void OnBombActivated(GameObject parent)
    {
        if (s_activeScratID == -1)
        {
            s_activeScratID = gameObject.GetInstanceID();
            m_followParent = true;
            gameObject.SetActive(true);
            m_parent = parent;

            if (m_parent != null)
            {	
                gameObject.transform.position = m_parent.transform.position;
            }

            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 900, gameObject.transform.localPosition.z);
        }
        else if (gameObject.GetInstanceID() == s_activeScratID)
        {
            m_followParent = false;
            m_animator.SetTrigger ("ScratBomb2");
        }
    }

}
