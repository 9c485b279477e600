/*
 * Animates a lightning bolt by moving its parent transform and scrolling this renderer's texture.
 * Start randomizes the parent Animator's speed and starts two loops. Update counts down a timer
 * for each loop, and each loop method sets its own timer again to schedule its next run.
 */
using UnityEngine;
using DG.Tweening;

public class IAM3_Lightning : MonoBehaviour
{
	public float VOffsetDelta;
	public float Brightness;
	public float MaxTranslation = 0.3f;
	
	private Vector2 offset;
	private float sinCounter;
	private float maxRotationR;
	/// <summary>
	/// float.MaxValue means "not scheduled". Update sets a timer back to this before calling the
	/// loop method, so the new delay that method sets is the one that stands.
	/// </summary>
	private float timeTillMoveLightning = float.MaxValue;
	private float timeTillModifyMyMaterial = float.MaxValue;
	private Animator animator;
	Renderer myRenderer;
	
	public void Start()
	{	
		myRenderer = GetComponent<Renderer>();
		// The parent must have an Animator, because its speed is set right away. The parent is
		// also the transform that MoveLightning moves.
		animator = transform.parent.GetComponent<Animator>();
		animator.speed = UnityEngine.Random.Range(0.8f, 1.2f);
		MoveLightning();
		ModifyMyMaterial();
	}
	
	void Update()
	{
		timeTillMoveLightning -= Time.deltaTime;
		timeTillModifyMyMaterial -= Time.deltaTime;
		if(timeTillMoveLightning <= 0)
		{
			timeTillMoveLightning = float.MaxValue;
			MoveLightning();
		}
		if(timeTillModifyMyMaterial <= 0)
		{
			timeTillModifyMyMaterial = float.MaxValue;
			ModifyMyMaterial();
		}
	}
	
	void MoveLightning()
	{
		float randomAngle = UnityEngine.Random.Range(0f, 360f);
		// The start point lies on a circle of radius MaxTranslation, and the end point is its
		// mirror through the origin. With 0.3, the bolt crosses 0.6 units through the centre.
		Vector3 startPos = new Vector3 (Mathf.Sin (randomAngle), Mathf.Cos (randomAngle), 0)*MaxTranslation;
		Vector3 endPos = startPos * -1;
		Vector3 direction = endPos-startPos;
		direction.Normalize();
		// The angle that turns the parent's x axis along the direction of travel.
		float rotZ = Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg;
		float shrinkSize = UnityEngine.Random.Range(0.3f, 0.6f);
		float animationSpeed = UnityEngine.Random.Range(0.3f, 0.6f);
		float duration = UnityEngine.Random.Range(1f, 3f);
		Transform target = transform.parent;
		target.localPosition = startPos;
		Quaternion rotation = Quaternion.AngleAxis (rotZ, new Vector3(0, 0, 1));
		target.localRotation = rotation;
		target.localScale = new Vector3(shrinkSize, shrinkSize, shrinkSize);
		
		Sequence mySequence = DOTween.Sequence();
		mySequence.Insert (0f, target.DOLocalMove (endPos, duration));
		// The scale grows to 1.1 over the first half of the move, then shrinks over the second
		// half to the random animationSpeed value.
		mySequence.Insert (0f, target.DOScale (new Vector3(1.1f, 1.1f, 1.1f), duration * 0.5f));
		mySequence.Insert (duration * 0.5f, target.DOScale (new Vector3(animationSpeed, animationSpeed, animationSpeed), duration * 0.5f));
		mySequence.Play ();
		// The next move starts once this tween's duration has passed.
		timeTillMoveLightning = duration;
	}

	void ModifyMyMaterial()
	{
		offset.x = Brightness;
		// The vertical offset scrolls and wraps past 1. For example, 0.98 plus 0.05 gives 1.03,
		// which wraps to 0.03.
		offset.y += VOffsetDelta;
		if (offset.y > 1)
			offset.y--;
		myRenderer.material.mainTextureOffset = offset;
		timeTillModifyMyMaterial = 0.05f;
		
		// Only the values 0, 1 and 2 fire a trigger, so about 3% of ticks flicker, and each
		// trigger has a 1% chance per tick.
		int rando = Random.Range (0, 100);
		if(rando < 3 && animator != null)
		{
			if(rando == 0)
			{
				animator.SetTrigger("fluctuate1");
			}
			else if(rando == 1)
			{
				animator.SetTrigger("fluctuate2");
			}
			else{
				animator.SetTrigger("fluctuate3");
			}
		}	

	}
	
}
