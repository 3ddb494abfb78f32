/*
 * A switch zone that counts as satisfied while its assigned block sits inside it with an accepted
 * rotation, the same x position, and a passing isValidInvisibleTrigger. Becoming satisfied calls
 * AddTriggeredBlock(-1) on the parent EndTrigger, and being released calls AddTriggeredBlock(1).
 * _triggered makes each change count once, and _blockTriggered remembers which block holds the
 * switch.
 */
using UnityEngine;

public class BlockTrigger : MonoBehaviour 
{
	public enum ROTATION_CHECK {
		ROTATION_0 = 1 << 0,
		ROTATION_90 = 1 << 1,
		ROTATION_180 = 1 << 2,
		ROTATION_270 = 1 << 3
	}
	public bool _triggerOn0 = true;
	public bool _triggerOn90;
	public bool _triggerOn180;
	public bool _triggerOn270;
	public Block _linkedBlock;

	/// <summary>
	/// Built in Start from the four booleans using the same bits as Block's rotation type; e.g.
	/// enabling 0 and 180 gives 5.
	/// </summary>
	private int _rotationType;
	private bool _triggered;
	private Block _blockTriggered;
	private EndTrigger _endTrigger;

	void Start () {
		_rotationType = 0;
		_triggered = false;
		_blockTriggered = null;
		_endTrigger = GetComponentInParent<EndTrigger>();
		if(_triggerOn0)
			_rotationType = _rotationType | 1 << 0;
		if(_triggerOn90)
			_rotationType = _rotationType | 1 << 1;
		if(_triggerOn180)
			_rotationType = _rotationType | 1 << 2;
		if(_triggerOn270)
			_rotationType = _rotationType | 1 << 3;		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	// Trigger이 시작되면 트리거되어 있는 블럭의 개수를 1증가
	void OnTriggerEnter(Collider other)
	{
		Block block = other.gameObject.GetComponentInParent<Block> ();
		if(block != null && !_triggered)
		{
			bool sameWithLinkedBlock = block == _linkedBlock;
			bool sameRotation = ((block.GetRotationType () & _rotationType) != 0);
			// Only x is compared; Enter tolerates float rounding through Mathf.Approximately.
			bool sameXPosition = Mathf.Approximately(block.transform.position.x, gameObject.transform.position.x);
			bool validTrigger = block.isValidInvisibleTrigger ();
			if (sameWithLinkedBlock && sameRotation && sameXPosition && validTrigger) 
			{
				_triggered = true;
				_blockTriggered = block;
				_endTrigger.AddTriggeredBlock(-1);
				Debug.Log("Switch trigger true " + name);
			}
		}
	}

	//Trigger영역에 블럭이 진입했거나 나갔을 때의 상태를 체크해서 트리거 블럭의 개수를 증감
	void OnTriggerStay(Collider other)
	{		
		// Stay catches a block that becomes valid while already inside, such as after rotating in
		// place, and releases the switch when the held block's rotation or validity stops
		// matching. Here the x test requires exact equality.
		Block block = other.gameObject.GetComponentInParent<Block> ();
		if(block != null && !_triggered)
		{			
			bool sameWithLinkedBlock = block == _linkedBlock;
			bool sameRotation = ((block.GetRotationType () & _rotationType) != 0);
			bool sameXPosition = block.transform.position.x.Equals(gameObject.transform.position.x);
			bool validTrigger = block.isValidInvisibleTrigger ();
			if (sameWithLinkedBlock && sameRotation && sameXPosition && validTrigger) 
			{
				_triggered = true;
				_blockTriggered = block;
				_endTrigger.AddTriggeredBlock(-1);
				Debug.Log("Switch trigger true " + name);
			}
		}
		else if(block != null && _triggered)
		{
			bool sameWithLast = _blockTriggered == block;
			bool wrongRotation = ((_blockTriggered.GetRotationType () & _rotationType) == 0);
			bool invalidTrigger = !block.isValidInvisibleTrigger ();
			if (sameWithLast)
			{
				if (wrongRotation || invalidTrigger)
				{
					_triggered = false;
					_endTrigger.AddTriggeredBlock(1);
					Debug.Log ("Switch trigger false " + name);
				}
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		Block block = other.gameObject.GetComponentInParent<Block> ();
		if(block != null && _triggered)
		{
			// Any collider of the held block leaving releases the switch, even if its other
			// colliders remain inside; Stay may then claim it again.
			bool validChecker = _blockTriggered == block;
			if (validChecker) 
			{
				_triggered = false;
				_endTrigger.AddTriggeredBlock(1);
				_blockTriggered = null;
				Debug.Log("Switch trigger false " + name);
			}
		}
	}
}
