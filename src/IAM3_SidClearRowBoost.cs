/*
 * Runs the Sid row-clear boost. On "kRowClearBoostActivate" with a rack coordinate, Sid appears at
 * that cell, plays sounds and a surf trigger, and one DOTween sequence moves him in and then off
 * along the row before hiding him. If the starting piece has frost, a callback early in that
 * sequence removes the piece's splitter modifier from both the rack view and the piece. Start only
 * subscribes, sets the scale and hides the object, so the signal is what activates it.
 */
using UnityEngine;
using DG.Tweening;
using CoreRack;

[RequireComponent(typeof(Animator))]
public class IAM3_SidClearRowBoost : MonoBehaviour
{
    /// <summary>
    /// Length of the move-in step; the later steps are timed from it.
    /// </summary>
    public static float START_DELAY_TIME = 0.5f;

    public GameObject RunEffects;

    private Animator _animator;
    private bool _startPieceHadFrost;

    private Vector2 _startCoord;

    private Vector3 _neutralRot = new Vector3(18f, 170f, 0f);

    private void Start() {
        FenroRiaSignalManager.Instance.SubscribeToSignal<Vector2> ("kRowClearBoostActivate", OnRowClearActivate);
        _animator = GetComponent<Animator>();
       
        transform.localScale = new Vector3(2.125f, 2.125f, 2.125f);
        gameObject.SetActive(false);



    }
    private void OnDestroy() {
        FenroRiaSignalManager.Instance.UnsubscribeToSignal<Vector2> ("kRowClearBoostActivate", OnRowClearActivate);
    }

    public void OnRowClearActivate (Vector2 _coord) 
    {   
        // Reset on each call so that a frosted piece from an earlier activation doesn't cause
        // splitter removal now.
        _startPieceHadFrost = false;

        // Kept for RemoveFrostSplitter, which reads it when its callback fires, so a newer
        // activation before then changes which cell it looks at.
        _startCoord = _coord;
        if (null != _animator)
        {      

            CoreRack.RackPiece startingPiece = GameSession.Rack.GetPiece(_coord);
            if(startingPiece != null && startingPiece.FrostCount > 0)
            {
                _startPieceHadFrost = true;       
            }

            
          
            gameObject.SetActive(true);

            // DontRequireReceiver means nothing fails when no component on this object handles
            // these messages.
            SendMessage("PlaySFX", "IAM3_SFX_Splitter_Activate_Normal", SendMessageOptions.DontRequireReceiver);
            SendMessage("PlaySFX", "IAM3_SFX_POWERUP_SidSurfing", SendMessageOptions.DontRequireReceiver);
            SendMessage("PlayRandomRangeSFX", "IAM3_VO_Sid_POWERUP_07", SendMessageOptions.DontRequireReceiver);



            gameObject.transform.parent = GameSession.RackView._root.transform;
            Vector3 endPosition;
            // Columns below 4 exit toward x = 15 with LeftSurf; the rest exit toward x = -8 with
            // RightSurf. Both branches set the same rotation and start position.
            if (_coord.x < 4) 
            {
                _neutralRot.z = 0;
                gameObject.transform.localRotation = Quaternion.Euler(_neutralRot);
                gameObject.transform.localPosition = new Vector3(_coord.x, _coord.y, -10f);
                endPosition = new Vector3(15f, _coord.y, -10f);
                
                _animator.SetTrigger ("LeftSurf");
            } 
            else 
            {
                _neutralRot.z = 0;
                gameObject.transform.localRotation = Quaternion.Euler(_neutralRot);
                gameObject.transform.localPosition = new Vector3(_coord.x, _coord.y, -10f);
                endPosition = new Vector3(-8f, _coord.y, -10f);
                
                _animator.SetTrigger ("RightSurf");              
                                
            }  

            // Example for coordinate (2, 3): Sid starts at (2, 3, -10), reaches (2, 3, -5) by 0.5
            // s, then reaches (15, 3, -10) by 3.25 s, when he is hidden.
            Vector3 targetPosition = new Vector3(_coord.x, _coord.y, -5f);
            float endMoveTime = 2.75f;

            Sequence moveInAndOutSequence = DOTween.Sequence();
            moveInAndOutSequence.Insert(0, gameObject.transform.DOLocalMove(targetPosition, START_DELAY_TIME));
            moveInAndOutSequence.Insert(START_DELAY_TIME, gameObject.transform.DOLocalMove(endPosition, endMoveTime));

          
            if (_startPieceHadFrost)
            {
                // Fires at 0.6 s, just after Sid reaches the cell.
                moveInAndOutSequence.InsertCallback(START_DELAY_TIME + 0.1f, () => RemoveFrostSplitter());
            }
            

            moveInAndOutSequence.InsertCallback(START_DELAY_TIME + endMoveTime, () => IAM3DisableSid());

            moveInAndOutSequence.Play();
        }
    }

    public void IAM3DisableSid()
    {
        gameObject.SetActive(false);
    }

    public void RemoveFrostSplitter()
        {	
            CoreRack.RackPiece startingPiece = GameSession.Rack.GetPiece(_startCoord);
            RackView rackView = GameSession.RackView;
            if (startingPiece != null && rackView != null && rackView._splitterManager != null)
            {
                // A piece changes only if it still has a SplitterModifier; the view's splitter is
                // removed before the modifier is taken off the piece.
                CoreRack.SplitterModifier m = startingPiece.GetModifier<CoreRack.SplitterModifier>();
                if (m != null)
                {
                    rackView._splitterManager.RemoveSplitter(m, false);
                    startingPiece.RemoveModifier(m);	
                }
            }

        }
}
