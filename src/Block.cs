/*
 * Drives one puzzle block. Player commands (DragTo, Rotate) first test the destination with
 * physics box queries against layer 11, push any pushable blocks in the way, then start a timed
 * rigidbody animation and repeat the command on a linked block. Commands only record requests:
 * SetSmoothMove and SetSmoothRotate set bits in _tranformFlag, which FixedUpdate advances and
 * clears, and each command ORs a bit into _soundFlag, which the next Update plays and resets.
 * Start must have cached the colliders, renderers and rigidbody before any command is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Block : MonoBehaviour 
{
	/// <summary>
	/// Sound request bits; several can be ORed into _soundFlag in one frame, and each plays its own
	/// AudioSource.
	/// </summary>
	enum AUDIO {
		MOVE = 1 << 0,
		ROTATE = 1 << 1,
		PUSH = 1 << 2,
		SELECT = 1 << 3,
		INVALID = 1 << 4,
		PAIRMOVE = 1 << 5
	}
	/// <summary>
	/// The numeric value is multiplied into the direction passed to the linked block, so MIRROR
	/// sends the opposite drag or turn and PAIR sends the same one.
	/// </summary>
	public enum LINKED_TYPE {
		MIRROR = -1,
		PAIR = 1
	}
	/// <summary>
	/// Bits of _tranformFlag; translation and rotation can run together, while INVALID_ROTATION
	/// only times the invalid highlight and never turns the body.
	/// </summary>
	private enum TRANFORMATION {
		TRANSLATION = 1 << 0,
		ROTATION = 1 << 1,
		INVALID_ROTATION = 1 << 2,
	}
	public bool _canPushed;
	public bool _canMove = true;
	public bool _canRotate = true;
	/// <summary>
	/// Compared against the shadow blocks' values in isValidInvisibleTrigger.
	/// </summary>
	public int _zOrder;
	/// <summary>
	/// Units per second along the path; zero or less makes a move jump to its target on the next
	/// physics step.
	/// </summary>
	public float _moveSpeed;
	/// <summary>
	/// Degrees per second, because the rotation journey length is an angle in degrees; zero or less
	/// snaps.
	/// </summary>
	public float _rotateSpeed;
	public AudioSource _blockMove;
	public AudioSource _blockRotate;
	public AudioSource _blockPushed;
	public AudioSource _blockSelect;
	public AudioSource _blockInvalidMove;
	public AudioSource _blockPairMove;
	
	/// <summary>
	/// Quarter turns around Y, kept in 0..3.
	/// </summary>
	private int _rotation = 0;
	/// <summary>
	/// One-hot mask 1 &lt;&lt; _rotation, e.g. 180 degrees gives 4; BlockTrigger ANDs it with its
	/// accepted-rotation mask.
	/// </summary>
	private int _rotationType = 1 << 0;

	/// <summary>
	/// Update clears this whenever none of the block's invisible triggers reports a hit.
	/// </summary>
	[HideInInspector]public Dictionary<int, Block> _disabledShadowBlock = new Dictionary <int, Block>();
	private LINKED_TYPE _linkedBlockype = LINKED_TYPE.PAIR;

	private int _tranformFlag = 0;
	private int _soundFlag = 0;
	private BlockSmoothMove _blockSmoothMove = new BlockSmoothMove ();
	private BlockSmoothRotate _blockSmoothRotate = new BlockSmoothRotate ();
	private Rigidbody _rigidbody;
	private Vector3 _rigidbodyPosition;
	private Quaternion _rigidBodyRotation;
	private Block _linkedBlock;
	/// <summary>
	/// Holds only the child box colliders on layer 11; the collision checks temporarily move
	/// exactly these colliders to layer 13.
	/// </summary>
	private Collider[] _boxColliders;
	private cakeslice.Outline[] _outlineRenderers;
	private Renderer[] _boxRenderers;
	private InvisibleTrigger[] _invisibleTriggers;
	private cakeslice.OutlineEffect _outlineEffect;
	/// <summary>
	/// Set once the invalid sound plays, so repeated invalid commands stay silent. A move, rotate,
	/// push or pair-move sound, or a deselection, releases it.
	/// </summary>
	private bool _invalidMoveAudioLock = false;

	void Start() 
	{	
		// Setup outline renderer
		_outlineRenderers = GetComponentsInChildren<cakeslice.Outline>();
		_boxRenderers = GetComponentsInChildren<Renderer>();
		foreach(cakeslice.Outline outline in _outlineRenderers)
		{
			outline.enabled = false;
			outline.color = 0;
			outline.eraseRenderer = false;
		}
		_outlineEffect =  Camera.main.GetComponent<cakeslice.OutlineEffect>();

		// Setup trigger
		_invisibleTriggers = GetComponentsInChildren<InvisibleTrigger>();

		// Setup dynamic collider.
		BoxCollider[] boxColliders = GetComponentsInChildren<BoxCollider>();
		// Two passes over the colliders: the first counts the layer-11 ones to size the array, and
		// the second fills it.
		int count = 0;

		foreach (Collider col in boxColliders) 
		{
			if (col.gameObject.layer == 11)
				count++;
		}
				
		_boxColliders = new Collider[count];
		count = 0;

		foreach (Collider col in boxColliders) 
		{
			if (col.gameObject.layer == 11) 
			{
				_boxColliders[count] = col;				
				count++;
			}
		}

		// Setup rigid body.
		_rigidbody = GetComponent<Rigidbody> ();
		_rigidbodyPosition = Vector3.zero;
		_rigidBodyRotation = Quaternion.identity;
		_tranformFlag = 0;
		_soundFlag = 0;

		// Setup rotation
		float angle = transform.rotation.eulerAngles.y / 90.0f;
		_rotation = Mathf.RoundToInt (angle);
		_rotation = _rotation % 4;
		_rotationType = 1 << _rotation;
	}

	public void SetSmoothMove(Vector3 start, Vector3 end)
	{			
		// The OR keeps a rotation that is already in progress running alongside the new move.
		_tranformFlag = _tranformFlag | (int)TRANFORMATION.TRANSLATION;
		_blockSmoothMove._startTime = Time.time;
		_blockSmoothMove._startMarker = start;
		_blockSmoothMove._endMarker = end;
		// This distance is the denominator of FixedUpdate's progress fraction.
		_blockSmoothMove._journeyLength = Vector3.Distance (start, end);
	}

	public void SetSmoothRotate(Quaternion start, Quaternion end, bool validRotation = true)
	{			
		// An invalid rotation reuses the same timing, so the invalid highlight lasts as long as a
		// real turn would.
		_tranformFlag = _tranformFlag | (validRotation ? (int)TRANFORMATION.ROTATION : (int)TRANFORMATION.INVALID_ROTATION);
		_blockSmoothRotate._startTime = Time.time;
		_blockSmoothRotate._startMarker = start;
		_blockSmoothRotate._endMarker = end;
		_blockSmoothRotate._journeyLength = Mathf.Abs(Quaternion.Angle(start, end));
	}

	void Update () 
	{		
		bool invalidTriggered = false;

		// Stops at the first trigger that reports a hit; the shadow-block map is cleared only when
		// no trigger does.
		foreach (InvisibleTrigger trigger in _invisibleTriggers) 
		{
			invalidTriggered = trigger.IsTriggeredAny ();
			if (invalidTriggered)
				break;
		}

		if (!invalidTriggered)
			_disabledShadowBlock.Clear ();

		// Play audio.
		if((_soundFlag & (int)AUDIO.MOVE) != 0 && !_blockMove.isPlaying)
		{
			_blockMove.Play ();
			_invalidMoveAudioLock = false;
		}
		if((_soundFlag & (int)AUDIO.ROTATE) != 0 && !_blockRotate.isPlaying)
		{
			_blockRotate.Play ();
			_invalidMoveAudioLock = false;
		}
		if((_soundFlag & (int)AUDIO.PUSH) != 0 && !_blockPushed.isPlaying)
		{
			_blockPushed.Play ();
			_invalidMoveAudioLock = false;
		}
		if((_soundFlag & (int)AUDIO.SELECT) != 0 && !_blockSelect.isPlaying)
		{
			_blockSelect.Play ();
		}
		if((_soundFlag & (int)AUDIO.INVALID) != 0 && !_blockInvalidMove.isPlaying)
		{
			// for avoid from overlap of click commands.
			if (!_invalidMoveAudioLock)
			{
				_blockInvalidMove.Play ();
				_invalidMoveAudioLock = true;
			}
		}
		if((_soundFlag & (int)AUDIO.PAIRMOVE) != 0 && !_blockPairMove.isPlaying)
		{
			_blockPairMove.Play ();
			_invalidMoveAudioLock = false;
		}
		_soundFlag = 0;
	}

	void FixedUpdate()
	{
		// Translate
		if((_tranformFlag & (int)TRANFORMATION.TRANSLATION) != 0)
		{
			if(_moveSpeed > 0)
			{
				// The progress fraction is elapsed time times speed over path length; e.g. a
				// length of 2 at speed 4 gives 0.5 after 0.25 s. On a zero-length path the
				// division yields infinity or NaN, and both fail the < 1 test, so the body snaps
				// to the end.
				float distCovered = (Time.time - _blockSmoothMove._startTime) * _moveSpeed;
				float fractionOfJourney = distCovered / _blockSmoothMove._journeyLength;
				Vector3 interpolation = Vector3.Lerp (_blockSmoothMove._startMarker, _blockSmoothMove._endMarker, fractionOfJourney);
				if(fractionOfJourney < 1)
				{
					_rigidbody.MovePosition (interpolation);
				}
				else
				{
					// Applying the exact end marker and clearing the bit ends the move precisely
					// on the target and stops further driving.
					_rigidbody.MovePosition (_blockSmoothMove._endMarker);
					_tranformFlag = _tranformFlag & ~(int)TRANFORMATION.TRANSLATION;
				}
			}
			else
			{
				_rigidbody.MovePosition (_blockSmoothMove._endMarker);
				_tranformFlag = _tranformFlag & ~(int)TRANFORMATION.TRANSLATION;
			}
		}
		// Rotate
		if((_tranformFlag & (int)TRANFORMATION.ROTATION) != 0)
		{
			// A valid turn re-applies the valid highlight on every physics step while it runs.
			SetValidMove (true);
			if(_rotateSpeed > 0)
			{
				float distCovered = (Time.time - _blockSmoothRotate._startTime) * _rotateSpeed;
				float fractionOfJourney = distCovered / _blockSmoothRotate._journeyLength;
				if(fractionOfJourney < 1)
				{
					Quaternion interpolation = Quaternion.Lerp (_blockSmoothRotate._startMarker, _blockSmoothRotate._endMarker, fractionOfJourney);				
					_rigidbody.MoveRotation (interpolation);
				}
				else
				{
					_rigidbody.MoveRotation (_blockSmoothRotate._endMarker);
					_tranformFlag = _tranformFlag & ~(int)TRANFORMATION.ROTATION;
				}
			}
			else
			{
				_rigidbody.MoveRotation (_blockSmoothRotate._endMarker);
				_tranformFlag = _tranformFlag & ~(int)TRANFORMATION.ROTATION;
			}
		}
		// The body is never rotated here: the block shows the invalid tint until the would-be
		// turn's duration has passed, then returns to valid.
		if((_tranformFlag & (int)TRANFORMATION.INVALID_ROTATION) != 0)
		{
			if(_rotateSpeed > 0)
			{
				float distCovered = (Time.time - _blockSmoothRotate._startTime) * _rotateSpeed;
				float fractionOfJourney = distCovered / _blockSmoothRotate._journeyLength;
				if(fractionOfJourney < 1)
				{
					SetValidMove (false);
				}
				else
				{
					SetValidMove (true);
					_tranformFlag = _tranformFlag & ~(int)TRANFORMATION.INVALID_ROTATION;
				}
			}
			else
			{
				_tranformFlag = _tranformFlag & ~(int)TRANFORMATION.INVALID_ROTATION;
			}
		}
	}

	void LateUpdate()
	{
		
	}

	/// <summary>
	/// Sets only this side of the link; the partner must be linked in its own call for commands to
	/// flow both ways.
	/// </summary>
	public void SetLinkedBlock(Block block, LINKED_TYPE linkType)
	{
		_linkedBlock = block;
		_linkedBlockype = linkType;
	}

	public int GetRotationType()
	{
		return _rotationType;
	}

	public int GetRotation()
	{
		return _rotation;
	}

	/// <summary>
	/// Moving the block's own colliders to layer 13 keeps the layer-11 queries from hitting the
	/// block itself. Every path that returns after this call restores them first.
	/// </summary>
	private void BackupCollidersForCollisionCheck()
	{
		foreach (Collider col in _boxColliders) 
		{						
			col.gameObject.layer = 13;
		}
	}

	private void RestoreCollidersForCollisonCheck()
	{
		foreach (Collider col in _boxColliders) 
		{						
			col.gameObject.layer = 11;
		}
	}

	/// <summary>
	/// rotateDirection counts quarter turns and may be negative.
	/// </summary>
	public void Rotate(int rotateDirection, bool calledFromLinkedBlock = false)
	{	
		// The step is multiplied onto the current rigidbody rotation, so it is a local 90-degree
		// turn around Y.
		_rigidBodyRotation = Quaternion.Euler (0, 90 * rotateDirection, 0);
		// A locked block still gets an invalid rotation so the tint lasts one turn's duration; its
		// _rotation and its linked block are left untouched.
		if(!_canRotate)
		{
			_soundFlag = _soundFlag | (int)AUDIO.INVALID;
			SetValidMove(false);
			SetSmoothRotate(_rigidbody.rotation, _rigidbody.rotation * _rigidBodyRotation, false);
			return;
		}

		// Create rigidbody matrix for collsion check
		int layerMask = 1 << 11;
		Vector3 translation = transform.position;
		Vector3 scale = transform.lossyScale;
		Quaternion objectRotation = transform.rotation * _rigidBodyRotation;
		Matrix4x4 rigidMat = Matrix4x4.identity;
		// The matrix places the block at its current position with the target orientation, so each
		// collider can be tested where it would sit after the turn.
		rigidMat.SetTRS (translation, objectRotation, scale);

		// Collison check
		BackupCollidersForCollisionCheck ();
		foreach(Collider col in _boxColliders)
		{			
			// Each collider's parent local position is mapped through the matrix. The half extents
			// come from the collider's lossy scale, and the box uses the target orientation.
			Vector3 compensation = rigidMat.MultiplyPoint (col.transform.parent.gameObject.transform.localPosition);

			if(Physics.CheckBox(compensation, col.transform.lossyScale / 2.0f, objectRotation, layerMask))
			{
				_soundFlag = _soundFlag | (int)AUDIO.INVALID;
				RestoreCollidersForCollisonCheck ();
				SetValidMove (false);
				SetSmoothRotate(_rigidbody.rotation, _rigidbody.rotation * _rigidBodyRotation, false);
				return;
			}
		}
		RestoreCollidersForCollisonCheck ();

		// Process rotation.
		SetSmoothRotate (_rigidbody.rotation, _rigidbody.rotation * _rigidBodyRotation);
		// Adding 4 first keeps the value non-negative before the modulo; e.g. 0 turned by -1 gives
		// (0 + 4 - 1) % 4 = 3.
		_rotation = _rotation + 4;		
		_rotation += rotateDirection;
		_rotation = _rotation % 4;
		_rotationType = 1 << _rotation;

		// calledFromLinkedBlock stops the partner from calling back, which prevents endless
		// recursion. The partner's outcome is not checked, so this block keeps its turn even if
		// the partner is blocked.
		if(_linkedBlock != null && !calledFromLinkedBlock)
		{
			_linkedBlock.Rotate((int)_linkedBlockype * rotateDirection, true);
		}
		_soundFlag = _soundFlag | (int)AUDIO.ROTATE;
	}

	/// <summary>
	/// Runs no collision test of its own; DragTo calls CanPushed first.
	/// </summary>
	public void PushTo(Vector3 direction)
	{		
		// Create rigidbody matrix for collsion check
		Vector3 translation = transform.position;
		Vector3 scale = transform.lossyScale;
		Quaternion objectRotation = Quaternion.identity;
		Matrix4x4 rigidMat = Matrix4x4.identity;
		rigidMat.SetTRS (translation, objectRotation, scale);
		// MultiplyVector drops the translation and the rotation is identity, so the step is the
		// direction scaled per axis by the lossy scale; e.g. scale 2 turns (1,0,0) into (2,0,0).
		Vector3 compensation = rigidMat.MultiplyVector(direction);
	
		// Process translate
		_rigidbodyPosition = _rigidbody.position + compensation;
		SetSmoothMove (_rigidbody.position, _rigidbodyPosition);
		_soundFlag = _soundFlag | (int)AUDIO.PUSH;
	}

	public void DragTo(Vector3 direction, bool calledFromLinkedBlock = false)
	{		
		// Unlike a blocked rotation, a locked drag starts no timed animation; the invalid tint
		// stays until the next SetValidMove or SetSelected.
		if(!_canMove)
		{
			_soundFlag = _soundFlag | (int)AUDIO.INVALID;
			SetValidMove (false);
			return;
		}

		// Create rigidbody matrix for collsion check
		Vector3 translation = transform.position;
		Vector3 scale = transform.lossyScale;
		Quaternion objectRotation = Quaternion.identity;
		Matrix4x4 rigidMat = Matrix4x4.identity;
		rigidMat.SetTRS (translation, objectRotation, scale);

		Vector3 compensation = rigidMat.MultiplyVector(direction);
		int layerMask = 1 << 11;

		// Collison check and pushable check
		Hashtable collisionResult = new Hashtable ();
		BackupCollidersForCollisionCheck ();
		foreach(Collider col in _boxColliders)
		{
			Collider[] colliders = Physics.OverlapBox (col.transform.position + compensation, col.transform.lossyScale / 2.0f , col.transform.rotation, layerMask);
			foreach (Collider other in colliders) 
			{
				Block block = other.gameObject.GetComponentInParent<Block> ();
				if (block != null) 
				{
					collisionResult [block.GetInstanceID()] = block;
				}
				else
				{
					// Any collider at the destination without a parent Block stops the drag
					// outright.
					_soundFlag = _soundFlag | (int)AUDIO.INVALID;
					RestoreCollidersForCollisonCheck ();
					SetValidMove (false);
					return;
				}
			}			
		}
		RestoreCollidersForCollisonCheck ();

		// A linked partner may not push: any block in its way cancels its half of the move.
		if(calledFromLinkedBlock && collisionResult.Count > 0)
		{
			_soundFlag = _soundFlag | (int)AUDIO.INVALID;
			SetValidMove (false);
			return;
		}

		// Every overlapped block must be pushable before any of them moves, so one refusal leaves
		// all blocks in place.
		Hashtable target = new Hashtable ();
		foreach (DictionaryEntry result in collisionResult) 
		{
			if (!((Block)result.Value).CanPushed (direction))
			{
				_soundFlag = _soundFlag | (int)AUDIO.INVALID;
				SetValidMove (false);
				return;
			}
			else
			{
				target [((Block)result.Value).GetInstanceID()] = result.Value;
			}
		}
		
		// Pushes start before this block's own move and use the same SetSmoothMove timing.
		foreach (DictionaryEntry result in target) 
		{
			((Block)result.Value).PushTo (direction);
		}
		
		// Proccess translate
		_rigidbodyPosition = _rigidbody.position + compensation;
		SetSmoothMove (_rigidbody.position, _rigidbodyPosition);

		// Process linked block translate
		if(_linkedBlock != null && !calledFromLinkedBlock)
		{
			_linkedBlock.DragTo((int)_linkedBlockype * direction, true);
		}

		// play move audio
		if(_linkedBlock != null)
			_soundFlag = _soundFlag | (int)AUDIO.PAIRMOVE;
		else
			_soundFlag = _soundFlag | (int)AUDIO.MOVE;

		SetValidMove (true);
	}

	/// <summary>
	/// Tests one step only. Any layer-11 collider at the pushed block's destination, including
	/// another block, causes a refusal, so pushes never chain.
	/// </summary>
	public bool CanPushed(Vector3 direction)
	{
		if(_canPushed == false)
		{
			return false;
		}

		// Create rigidbody matrix for collsion check
		Vector3 translation = transform.position;
		Vector3 scale = transform.lossyScale;
		Quaternion objectRotation = Quaternion.identity;
		Matrix4x4 rigidMat = Matrix4x4.identity;
		rigidMat.SetTRS (translation, objectRotation, scale);

		Vector3 compensation = rigidMat.MultiplyVector(direction);
		int layerMask = 1 << 11;

		// 콜리전 체크
		BackupCollidersForCollisionCheck ();
		foreach(Collider col in _boxColliders)
		{
			if(Physics.CheckBox(col.transform.position + compensation, col.transform.lossyScale / 2.0f, col.transform.rotation, layerMask))
			{
				RestoreCollidersForCollisonCheck ();
				return false;				
			}
		}
		RestoreCollidersForCollisonCheck ();

		return true;
	}

	/// <summary>
	/// Selection shows the normal outline and requests the select sound; deselection also releases
	/// the invalid-sound lock. The linked block is updated once with callFromLinked true, which
	/// stops it from calling back.
	/// </summary>
	public void SetSelected(bool val, bool callFromLinked = false)
	{
		if(val)
		{
			_soundFlag = _soundFlag | (int)AUDIO.SELECT;
		}
		else
		{
			_invalidMoveAudioLock = false;
		}

		foreach(cakeslice.Outline outline in _outlineRenderers)
		{
			outline.enabled = val;
			outline.color = 0;
			outline.eraseRenderer = !val;
		}

		foreach (Renderer box in _boxRenderers) 
		{
			box.material.color = Color.white;
		}

		if (callFromLinked)
			return;

		if (_linkedBlock != null)
			_linkedBlock.SetSelected (val, true);
	}

	/// <summary>
	/// Outline color index 0 marks a valid move and 1 an invalid one; an invalid move also tints
	/// every renderer with the outline effect's lineColor1.
	/// </summary>
	public void SetValidMove(bool val)
	{
		foreach(cakeslice.Outline outline in _outlineRenderers)
		{
			outline.enabled = true;
			outline.color = val ? 0 : 1;
			outline.eraseRenderer = false;
		}
		foreach(Renderer box in _boxRenderers)
		{
			box.material.color = val ? Color.white : _outlineEffect.lineColor1;
		}
	}

	/// <summary>
	/// A block with no invisible triggers always qualifies. A block with triggers qualifies only
	/// when the shadow map is non-empty and no entry has a lower _zOrder; e.g. own 2 with entries 2
	/// and 5 passes, but an entry of 1 fails.
	/// </summary>
	public bool isValidInvisibleTrigger()
	{
		if (_invisibleTriggers.Length > 0) 
		{			
			if (_disabledShadowBlock.Count > 0) 
			{
				foreach (KeyValuePair<int, Block> data in _disabledShadowBlock) 
				{					
					if (data.Value._zOrder < this._zOrder) 
					{
						return false;
					}

				}
				return true;
			} 
			else 
			{
				return false;
			}
		} 
		else
		{
			return true;
		}
		
	}
}
