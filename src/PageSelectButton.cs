/*
 * Empty virtual focus hooks for subclasses to override; calling either here does nothing.
 */
using UnityEngine;

public class PageSelectButton : MonoBehaviour
{
	public virtual void OnFocus ()
	{
	}

	public virtual void OnDeFocus ()
	{
	}
}
