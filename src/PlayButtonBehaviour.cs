using UnityEngine;

/**
 * 
 * Only use this script on Canvases that needs to be turned on when pressing a button
 */ 
public class PlayButtonBehaviour : MonoBehaviour
{

	public Canvas _target;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/**
	 * turn on target canvas when press a button
	 * do not forget to set _target
	 */
	public void OnPlayButton ()
	{
		_target.enabled = true;
		// The Animator may sit on the canvas or any parent. Without one, this lookup returns null
		// and the next call throws.
		Animator targetAnimator = _target.GetComponentInParent<Animator> ();
		targetAnimator.SetInteger("state", 0);
	}
}
