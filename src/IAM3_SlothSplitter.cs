/*
 * Plays the mini-sloth splitter animation at a rack cell on "kSlothSplitterActivate". The _inUse
 * flag allows one run at a time. Activation reads the piece's splitter to choose a vertical or
 * horizontal trigger and moves the sloth to the cell. A DOTween sequence then shrinks it away and
 * calls SlothSplitterDoneCallback, which parks it at the neutral spot and clears the flag.
 * SlothSplitterStartShrink spawns the completion prefab loaded in Start at the sloth's cell.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(Animator))]
public class IAM3_SlothSplitter : MonoBehaviour
{  
    public Vector3 _neutralRot = new Vector3(20f, 160f, -5f);
    /// <summary>
    /// Parking spot at x = 100, used between runs.
    /// </summary>
    private Vector3 _neutralPos = new Vector3(100,0,-5f);
    public Vector3 _neutralScale = new Vector3(0.025f, 0.025f, 0.025f);

    private Animator _animator;
    private GameObject _shrinkPrefab;
    private bool _inUse;
      
    private void Start() {
        FenroRiaSignalManager.Instance.SubscribeToSignal<Vector2> ("kSlothSplitterActivate", OnSlothSplitterActivate);
        _animator = GetComponent<Animator>();

        if ( _shrinkPrefab == null) {
            _shrinkPrefab = SVAssetManager.Load<GameObject>("VignettePrefabs/IAM3_Splitter_Complete", false);           
        }

        _inUse = false;

    }

    private void OnDestroy() {
        FenroRiaSignalManager.Instance.UnsubscribeToSignal<Vector2> ("kSlothSplitterActivate", OnSlothSplitterActivate);
    }

    private void OnSlothSplitterActivate (Vector2 _coord) 
    {
        // Activations that arrive while a run is playing are dropped, not queued.
        if (_inUse)
        {
            return;
        }

        _inUse = true;

        gameObject.transform.parent = GameSession.RackView._root.transform;

        gameObject.transform.localPosition = _neutralPos;
        gameObject.transform.localRotation = Quaternion.Euler(_neutralRot);
        // Restores the scale, since the previous run's sequence tweened it to zero.
        gameObject.transform.localScale = _neutralScale;
        if (null != _animator) 
        {         
            SendMessage("PlaySFX", "IAM3_SFX_Splitter_Activate_Minisloth", SendMessageOptions.DontRequireReceiver);

            CoreRack.RackPiece part = GameSession.Rack.GetPiece(_coord);
            // A missing piece or splitter releases the flag and leaves the sloth at the parking
            // spot.
            if (part == null) {
                _inUse = false;
                return;
            }
            
            CoreRack.SplitterModifier m = part.GetSplitter();
            if (m == null) {
                _inUse = false;
                return;
            }

            if (m.Direction == CoreRack.RackConstants.VerticalDirection.Vertical) {
                _animator.SetTrigger("LineSplitVertical");
            } else {
                _animator.SetTrigger("LineSplitHorizontal");
            }

            // Half a unit below the cell; the sequence later lifts it back to the cell's y.
            gameObject.transform.localPosition = new Vector3(_coord.x, _coord.y - 0.5f, -5f);

            Sequence moveInAndOutSequence = DOTween.Sequence();
            // Timeline: at 1.8 s the sloth grows to 0.035, from 1.9 s it shrinks to 0 by 2.1 s,
            // and over 1.8 to 2.1 s it rises to the cell; the done callback then runs at 2.1 s.
            moveInAndOutSequence.Insert(1.8f, gameObject.transform.DOScale(0.035f, 0.1f));
            moveInAndOutSequence.Insert(1.9f, gameObject.transform.DOScale(0f, 0.2f));
            moveInAndOutSequence.Insert(1.8f, gameObject.transform.DOLocalMoveY(_coord.y, 0.3f));
            moveInAndOutSequence.InsertCallback(2.1f, () => SlothSplitterDoneCallback());

            moveInAndOutSequence.Play();
        }
    }
    
    private void SlothSplitterStartShrink()
    {
        GameObject o = GameObject.Instantiate(_shrinkPrefab);
        o.transform.parent = GameSession.RackView._root.transform;
        Vector3 neuPos = gameObject.transform.localPosition;
        // While the sloth is still at its offset spot, adding 0.5 cancels the offset applied on
        // activation, so the prefab lands on the cell: a sloth at y = 2.5 for cell y = 3 spawns it
        // at 3.
        neuPos.y += 0.5f;
        o.transform.localPosition = neuPos;
    }

    private void SlothSplitterDoneCallback() {
        gameObject.transform.localPosition = _neutralPos;
        _inUse = false;
    }
}
