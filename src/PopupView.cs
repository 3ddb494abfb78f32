/*
 * Plays RatePopup.PopupShow on this object's Animator when called.
 */
using UnityEngine;

public class PopupView : MonoBehaviour
{
	public void OnRatePopUp ()
	{
		GetComponent<Animator> ().Play ("RatePopup.PopupShow");
	}
}
