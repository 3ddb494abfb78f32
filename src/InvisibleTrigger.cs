using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A trigger under a block: while another block is inside it, that block is recorded in the
/// parent block's _disabledShadowBlock.
/// </summary>
public class InvisibleTrigger : MonoBehaviour
{
	List<Collider> _touching = new List<Collider> ();

	void OnTriggerEnter (Collider other)
	{
		Block owner = GetComponentInParent<Block> ();
		Block block = other.GetComponentInParent<Block> ();
		if (block != null && block != owner)
		{
			_touching.Add (other);
			owner._disabledShadowBlock [block.GetInstanceID ()] = block;
		}
	}

	void OnTriggerExit (Collider other)
	{
		if (_touching.Remove (other))
		{
			Block block = other.GetComponentInParent<Block> ();
			// A block may touch with several colliders; it leaves with the last one.
			if (!_touching.Exists (c => c.GetComponentInParent<Block> () == block))
				GetComponentInParent<Block> ()._disabledShadowBlock.Remove (block.GetInstanceID ());
		}
	}

	public bool IsTriggeredAny ()
	{
		return _touching.Count > 0;
	}
}
