/*
 * Plays a one-shot Scrat shovel effect on the rack whenever the "KShovelBoostActivate" signal
 * arrives with a rack coordinate. Start subscribes and then hides the object, and the subscription
 * lasts while it is hidden, so OnShovelActivate is what brings it back. Each activation does
 * several things: it places and rotates the object, records the food index and world position of
 * the first selected piece, tweens the scale down, and starts DoParticles, which hides the object
 * once the current animator state has played. The two particle methods read the recorded food
 * index and position to spawn a colored burst at that piece.
 */
using UnityEngine;
using System;
using System.Collections;
using DG.Tweening;

[RequireComponent(typeof(Animator))]
public class IAM3_ScratShovelBoost : MonoBehaviour
{   
    public GameObject BlueParticle;
    public GameObject BlueChipParticle;

    public GameObject GreenParticle;
    public GameObject GreenChipParticle;

    public GameObject RedParticle;
    public GameObject RedChipParticle;

    public GameObject PurpleParticle;
    public GameObject PurpleChipParticle;

    public GameObject YellowParticle;
    public GameObject YellowChipParticle;

    public GameObject OrangeParticle;
    public GameObject OrangeChipParticle;

    public GameObject WhiteParticle;
    public GameObject WhiteChipParticle;

    public GameObject DefaultParticle;
    public GameObject DefaultChipParticle;

    /// <summary>
    /// Both rotations default to the same angles, so AltMode changes the rotation only when they
    /// are set differently in the Inspector.
    /// </summary>
    public Vector3 ScratRotationStart = new Vector3(25f, 180f, 0f);
    public Vector3 ScratAltRotationStart = new Vector3(25f, 180f, 0f);

    public Vector3 ScratScaleStart = new Vector3(0.05f, 0.05f, 0.05f);
    /// <summary>
    /// Uniform scale that the tween in OnShovelActivate ends on, starting from ScratScaleStart;
    /// with the defaults, each axis goes from 0.05 to 0.025.
    /// </summary>
    public float ScratScaleLand = 0.025f;

    public bool AltMode = false;
 
    public float ScratScaleDelayTime; 
    public float ScratScaleEndTime;



    /// <summary>
    /// Sentinel until a selection is read; it matches none of the switch cases, so the default
    /// prefabs are chosen if no piece was ever selected.
    /// </summary>
    private int foodIndex = -1234;
    private Vector3 targetPosition = Vector3.zero;


    private Animator _animator;

    private void Start() {
        FenroRiaSignalManager.Instance.SubscribeToSignal<Vector2> ("KShovelBoostActivate", OnShovelActivate);
        _animator = GetComponent<Animator>();

        gameObject.SetActive(false);
    }

    private void OnDestroy() {
        FenroRiaSignalManager.Instance.UnsubscribeToSignal<Vector2> ("KShovelBoostActivate", OnShovelActivate);
    }

    public void OnShovelActivate (Vector2 _coord)
    {	
        // Without an Animator controller, DoParticles could not read a state length, so the
        // activation is ignored.
        if(_animator != null && _animator.runtimeAnimatorController != null)
        {
            // Turning the object off first stops any DoParticles coroutine left from an earlier
            // activation, because Unity halts coroutines on deactivation, so an earlier run can't
            // hide this new one.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
            // The integer Range excludes 100 and gives 0 to 99; values 0 to 49 pick AltMode, an
            // even split.
            AltMode = UnityEngine.Random.Range(0, 100) < 50; 

            gameObject.transform.parent = GameSession.RackView._root.transform;

			// AltMode shifts the spot 0.22 right and 0.33 up, so coordinate (3, 2) becomes (3.22,
			// 2.33).
			this.transform.localPosition = AltMode ? new Vector3(_coord.x + 0.22f, _coord.y + 0.33f, -5f) :new Vector3(_coord.x, _coord.y, -5f);
			this.transform.localScale = ScratScaleStart;

            gameObject.transform.localEulerAngles =  AltMode ? ScratAltRotationStart : ScratRotationStart;

            // With no selection, foodIndex and targetPosition keep the values from the previous
            // activation, or the initial sentinel and origin.
            if (GameSession.Rack.Selection.Points.Count > 0)
            {
                CoreRack.RackPiece piece = GameSession.Rack.GetPiece(GameSession.Rack.Selection.Points[0]);
                foodIndex = piece.FoodIndex;
                targetPosition = piece.fruit.transform.position;
            }

            Sequence swingSequence = DOTween.Sequence();
            // The scale tween waits ScratScaleDelayTime, then runs for ScratScaleEndTime.
            swingSequence.Insert(ScratScaleDelayTime, gameObject.transform.DOScale(ScratScaleLand, ScratScaleEndTime));
            swingSequence.Play();

        
            StartCoroutine(DoParticles());
                        
        }
    }   

     /// <summary>
     /// Chooses the chip prefab for the recorded foodIndex; indices 1, 6, 17, 21 and 24 each have
     /// their own color, and every other value falls back to DefaultChipParticle.
     /// </summary>
     private void DoPickSwingParticle()
     {
         GameObject burstParticle = null;
         switch (foodIndex)
         {
             case 1:
                 burstParticle = BlueChipParticle;
                 break;
             case 6:
                 burstParticle = GreenChipParticle;
                 break;
             case 17:
                 burstParticle = RedChipParticle;
                 break;
             case 21:
                 burstParticle = PurpleChipParticle;
                 break;
             case 24:
                 burstParticle = YellowChipParticle;
                 break;
             default:
                 burstParticle = DefaultChipParticle;
                 break;
         }

         if (burstParticle != null)
         {
             GameObject particleObject = GameObject.Instantiate(burstParticle);
             ParticleSystem particleEffect = particleObject.GetComponentInChildren<ParticleSystem>();

             // The fx component is added when the prefab lacks it, so the placement calls below
             // always have a component to run on.
             TALDEVAN_fxobj fxObj = particleObject.GetComponent<TALDEVAN_fxobj>();
             if (fxObj == null)
             {
                 fxObj = particleObject.AddComponent<TALDEVAN_fxobj>();
             }
             // The longest particle length of the instance is passed to PlaceGameObject together
             // with the world position saved at activation.
             float distance = fxObj.GetLengthOfLongestParticle(particleObject);
             fxObj.PlaceGameObject(targetPosition, distance);
             particleEffect.Play();
             // Parenting after placement keeps the world position PlaceGameObject set, because
             // assigning transform.parent preserves world coordinates.
             particleObject.transform.parent = GameSession.Rack.transform;
         }
     }

     /// <summary>
     /// Same spawn steps as DoPickSwingParticle, but it picks the non-chip burst prefabs for the
     /// same food indices.
     /// </summary>
     private void DoPickSmashParticle()
     {
         GameObject burstParticle = null;
         switch (foodIndex)
         {
             case 1:
                 burstParticle = BlueParticle;
                 break;
             case 6:
                 burstParticle = GreenParticle;
                 break;
             case 17:
                 burstParticle = RedParticle;
                 break;
             case 21:
                 burstParticle = PurpleParticle;
                 break;
             case 24:
                 burstParticle = YellowParticle;
                 break;
             default:
                 burstParticle = DefaultParticle;
                 break;
         }

         if (burstParticle != null)
         {
             GameObject particleObject = GameObject.Instantiate(burstParticle);
             ParticleSystem particleEffect = particleObject.GetComponentInChildren<ParticleSystem>();

             TALDEVAN_fxobj fxObj = particleObject.GetComponent<TALDEVAN_fxobj>();
             if (fxObj == null)
             {
                 fxObj = particleObject.AddComponent<TALDEVAN_fxobj>();
             }
             float distance = fxObj.GetLengthOfLongestParticle(particleObject);
             fxObj.PlaceGameObject(targetPosition, distance);
             particleEffect.Play();
             particleObject.transform.parent = GameSession.Rack.transform;
         }
     }
     private IEnumerator DoParticles()
     {
        // Waiting until the end of the frame lets the freshly re-enabled Animator settle, so the
        // state info read below belongs to this activation.
        yield return new WaitForEndOfFrame();
        // Only layer 0 is measured; a 2.5 s state, for example, hides the object 2.5 s after this
        // point.
        float duration = _animator.GetCurrentAnimatorStateInfo(0).length;        
        yield return new WaitForSeconds(duration);
        gameObject.SetActive(false);
     }

}
