using UnityEngine;

/// <summary>
/// Each child is one hint.
/// </summary>
public class HintsContainer : MonoBehaviour
{
	/// <summary>
	/// Shows the child at the 1-based index and hides the others; 0 hides all.
	/// </summary>
	public void ShowHintsBlock (int index)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild (i).gameObject.SetActive (i + 1 == index);
		}
	}
}
