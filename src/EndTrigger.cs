/*
 * Counts unsatisfied switches. The count starts at the number of child BlockTrigger components; a
 * switch adds -1 when satisfied and +1 when released. GameEnd runs whenever a change leaves the
 * count at zero or below, so three switches end the game on the third -1.
 */
using UnityEngine;

public class EndTrigger : MonoBehaviour {

	private GameController _gameController;
	private GameMenuController _gameMenuController;
	private int _countBlockTrigger;

	// Use this for initialization
	void Start () 
	{
		BlockTrigger[] triggers = GetComponentsInChildren<BlockTrigger> ();
		_countBlockTrigger = triggers.GetLength (0);
		_gameController = GameObject.Find (GameValue.gameController).GetComponent<GameController> ();
		_gameMenuController = GameObject.Find (GameValue.gameMenuController).GetComponent<GameMenuController> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void AddTriggeredBlock(int value)
	{		
		_countBlockTrigger = _countBlockTrigger + value;
		if (_countBlockTrigger <= 0) 
		{			
			_gameMenuController.GameEnd ();
		} 
	}
}
