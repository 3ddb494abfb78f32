using UnityEngine;

/**
 * create pair link between two blocks when game starts
 */
public class PairLink : MonoBehaviour
{
	public Block _blockA;
	public Block _blockB;

	// Use this for initialization
	void Start ()
	{
		// Both directions are set, so each block sees the other as its PAIR partner.
		_blockA.SetLinkedBlock (_blockB, Block.LINKED_TYPE.PAIR);
		_blockB.SetLinkedBlock (_blockA, Block.LINKED_TYPE.PAIR);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
