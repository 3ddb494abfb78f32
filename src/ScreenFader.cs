/*
 * Drives a fade overlay: each fade method enables the Image and sets the Animator's integer
 * "state" parameter, and ExecuteLoadLevel hands scene loading to the MenuController found on this
 * object or a parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenFader : AnimatorBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void ExecuteLoadLevel ()
	{
		MenuController controller = GetComponentInParent<MenuController> ();
		controller.ExcuteLoadScene ();
	}

	public void WhiteFadeOut ()
	{
		Image image = GetComponent<Image> ();
		image.enabled = true;
		Animator animator = GetComponent<Animator> ();
 
		// The fade methods differ only in this value: 1 white out, 2 white in, 3 black out, 4
		// black in.
		animator.SetInteger ("state", 1);
	}

	public void WhiteFadeIn ()
	{
		Image image = GetComponent<Image> ();
		image.enabled = true;
		Animator animator = GetComponent<Animator> ();

		animator.SetInteger ("state", 2);
	}

	public void BlackFadeOut()
	{
		Image image = GetComponent<Image> ();
		image.enabled = true;
		Animator animator = GetComponent<Animator> ();

		animator.SetInteger ("state", 3);
	}

	public void BlackFadeIn()
	{
		Image image = GetComponent<Image> ();
		image.enabled = true;
		Animator animator = GetComponent<Animator> ();

		animator.SetInteger ("state", 4);
	}
}
