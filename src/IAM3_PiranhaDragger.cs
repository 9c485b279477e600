/*
 * Runs a piranha along a dragged path on the rack. It stays inactive until kPiranhaDraggerActivate
 * delivers the path coordinates. Activation builds one DOTween sequence: it moves and turns the
 * piranha cell by cell, shrinks dragger fruit, and queues frost-breaking callbacks. At the end it
 * splashes, shrinks away, and parks the piranha again. Frosted coordinates are saved in path
 * order, and PiranhaBreakFrostCallback uses them one at a time through a counter that activation
 * resets.
 */
using UnityEngine;
using System.Collections.Generic;
using CoreRack;
using DG.Tweening;

[RequireComponent(typeof(Animator))]
public class IAM3_PiranhaDragger : MonoBehaviour
{
	private Animator _animator;

	/// <summary>
	/// The rotation, position and scale the piranha is reset to on each activation.
	/// </summary>
	private Vector3 _neutralRot = new Vector3(0, 90, 0);
	private Vector3 _neutralPos = new Vector3(100, 0, -5);
	private Vector3 _neutralScale = new Vector3(2.5f, 2.5f, 2.5f);
	/// <summary>
	/// Facing per step direction, filled in Start: right, left, down, up, then the four diagonals.
	/// </summary>
	private Vector3[] RotationAngles = new Vector3[8];

	private List<Vector2> _frostCoordsSave;
	private int _frostCallbackCounter;
	private GameObject _splashPrefab;
	private GameObject _freezeFrag;

	private void Start()
	{
		FenroRiaSignalManager.Instance.SubscribeToSignal<List<Vector2>>("kPiranhaDraggerActivate", OnPiranhaDraggerActivate);
		FenroRiaSignalManager.Instance.SubscribeToSignal<Vector2>("kPiranhaDraggerFreezeEffect", DoFreezeFrag);
		_animator = GetComponent<Animator>();

		RotationAngles[0] = new Vector3(  0, 90, 0);
		RotationAngles[1] = new Vector3(  0, -90, 0);
		RotationAngles[2] = new Vector3( 90, 90, 0);
		RotationAngles[3] = new Vector3(-90, 90, 0);
		RotationAngles[4] = new Vector3(-45, 90, 0);
		RotationAngles[5] = new Vector3(-45, -90, 0);
		RotationAngles[6] = new Vector3( 45, 90, 0);
		RotationAngles[7] = new Vector3( 45, -90, 0);

		_frostCoordsSave = new List<Vector2>();
		if(_splashPrefab == null)
		{
			_splashPrefab = SVAssetManager.Load<GameObject>("VignettePrefabs/IAM3_pfx_Pirahna_GB_RackSplash", false);
		}
		if(_freezeFrag == null)
		{
			_freezeFrag = SVAssetManager.Load<GameObject>("VignettePrefabs/IAM3_pfx_IceFrag", false);
		}
			
		// The object deactivates only after subscribing, so activation signals still reach it
		// while hidden.
		this.gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		FenroRiaSignalManager.Instance.UnsubscribeToSignal<List<Vector2>>("kPiranhaDraggerActivate", OnPiranhaDraggerActivate);
		FenroRiaSignalManager.Instance.UnsubscribeToSignal<Vector2>("kPiranhaDraggerFreezeEffect", DoFreezeFrag);
	}

	private void DoFreezeFrag(Vector2 _coord)
	{
		GameObject frag = GameObject.Instantiate(_freezeFrag);
		// Parenting to the rack root makes the coordinate local to the rack, placed at depth -5.
		frag.transform.parent = GameSession.RackView._root.transform;
		frag.transform.localPosition = new Vector3(_coord.x, _coord.y, -5);
	}

	/// <summary>
	/// _coords must hold at least one entry, because the first coordinate is read without a check.
	/// </summary>
	private void OnPiranhaDraggerActivate(List<Vector2> _coords)
	{
		this.gameObject.SetActive(true);
		// Clearing both the list and the counter keeps frost callbacks from an earlier run from
		// shifting the indexes.
		_frostCoordsSave.Clear();
		_frostCallbackCounter = 0;
		this.gameObject.transform.parent = GameSession.RackView._root.transform;
		this.gameObject.transform.localPosition = _neutralPos;
		this.gameObject.transform.localRotation = Quaternion.Euler(_neutralRot);
		this.gameObject.transform.localScale = _neutralScale;

		if (null != _animator)
		{
			SendMessage("PlaySFX", "IAM3_SFX_Piranha_Drag_Start",SendMessageOptions.DontRequireReceiver);
			//reset the piranha position to the first coord piece
			this.gameObject.transform.localPosition = new Vector3(_coords[0].x, _coords[0].y, -5);

			// Settings are in ticks and become seconds at 60 per second. For example, 6 ticks is
			// 0.1 seconds, and times 2.5 that is 0.25 seconds per cell.
			float popDelay = ((float)SVProtoDatabase.GetSetting("FarmGame_Pop_DragPopTicks")) / 60;
			float startingDelay = ((float)SVProtoDatabase.GetSetting("FarmGame_Pop_FlyDelay_Dragging_ticks")) / 60;
			popDelay *= 2.5f;
			
			//calculate the needed rotations
			Vector3[] rotations = new Vector3[_coords.Count];
			// Example: going from (3,4) to (4,5) gives xDiff 1 and yDiff 1, which picks (-45, 90,
			// 0). Steps that are not to an adjacent cell fall back to facing right.
			for(int i = 1; i < _coords.Count; i++)
			{
				float xDiff = _coords[i].x - _coords[i - 1].x;
				float yDiff = _coords[i].y - _coords[i - 1].y;

				//horizontal neutral
				if(xDiff == 1 && yDiff == 0)
				{
					rotations[i - 1] = RotationAngles[0];
				}
				else if(xDiff == -1 && yDiff == 0)
				{
					rotations[i - 1] = RotationAngles[1];
				}
					
				//vertical neutral
				else if(xDiff == 0 && yDiff == -1)
				{
					rotations[i - 1] = RotationAngles[2];
				}
				else if(xDiff == 0 && yDiff == 1)
				{
					rotations[i - 1] = RotationAngles[3];
				}
					
				//diagonal up up
				else if(xDiff == 1 && yDiff == 1)
				{
					rotations[i - 1] = RotationAngles[4];
				}
					
				//diagonal down up
				else if(xDiff == -1 && yDiff == 1)
				{
					rotations[i - 1] = RotationAngles[5];
				}
					
				//diagonal up down
				else if(xDiff == 1 && yDiff == -1)
				{
					rotations[i - 1] = RotationAngles[6];
				}
					
				//diagonal down down
				else if(xDiff == -1 && yDiff == -1)
				{
					rotations[i - 1] = RotationAngles[7];
				}
				else
				{
					rotations[i - 1] = RotationAngles[0];
				}
			}

			//do rotation for last piece the same as the second to last piece
			if(_coords.Count == 1)
				rotations[0] = RotationAngles[0];
			else
			{
				int i = _coords.Count - 1;
				rotations[i] = rotations[i - 1];
			}

			Sequence popSequence = DOTween.Sequence();
			float delaySequence = popDelay;

			float lastSequenceDelay = 0;
			for(int i = 0; i < _coords.Count; i++)
			{
				// Step i starts at i times the delay, and each move lasts one delay. With 3
				// coordinates at 0.25, moves start at 0, 0.25 and 0.5, and the last one ends at
				// 0.75.
				lastSequenceDelay = i * delaySequence;
				Vector3 pos = new Vector3(_coords[i].x, _coords[i].y, _neutralPos.z);
				popSequence.Insert(lastSequenceDelay, this.transform.DOLocalMove(pos, delaySequence));
				popSequence.Insert(lastSequenceDelay, this.transform.DOLocalRotate(rotations[i], delaySequence));

				RackPiece piece = GameSession.Rack.GetPiece(_coords[i]);

				RackPieceDragger pieceDragger = piece as RackPieceDragger;
				if(pieceDragger)
				{
					// Dragger pieces have their fruit shrunk almost instantly as the piranha
					// reaches them.
					popSequence.Insert(lastSequenceDelay, piece.fruit.gameObject.transform.DOScale(0, .01f));
				}

				if(piece.FrostCount > 0)
				{
					// Callbacks are queued in path order, matching the order of the saved
					// coordinates that the counter walks through.
					popSequence.InsertCallback(lastSequenceDelay, PiranhaBreakFrostCallback);
					_frostCoordsSave.Add(_coords[i]);
				}
			}
			//splash
			popSequence.InsertCallback(lastSequenceDelay + delaySequence, StartSplash);
			//jump out
			popSequence.Insert(lastSequenceDelay, this.transform.DOScale(0, delaySequence));

			// Done fires one delay after the splash; in the example, at 0.75 + 0.25 = 1.0 seconds.
			popSequence.InsertCallback(lastSequenceDelay + delaySequence * 2 , PiranhaDoneCallback);
			popSequence.Play();
		}
	}

	private void StartSplash()
	{
		GameObject splash = GameObject.Instantiate(_splashPrefab);
		splash.transform.parent = GameSession.RackView._root.transform;
		splash.transform.localPosition = this.gameObject.transform.localPosition;
	}
	private void PiranhaDoneCallback()
	{
		// Only the position is reset here; rotation and scale are restored on the next activation.
		this.gameObject.transform.localPosition = _neutralPos;
		this.gameObject.SetActive(false);
	}

	private void PiranhaBreakFrostCallback()
	{
		// Each call takes the next saved coordinate, so the calls must match the saved entries one
		// for one.
		RackPiece piece = GameSession.Rack.GetPiece(_frostCoordsSave[_frostCallbackCounter]);
		_frostCallbackCounter++;
		piece.BreakFrostLayer();
		GameSession.RackView.SelectionHighlight.RemoveFruitHighlight(piece.fruit);
	}
}
