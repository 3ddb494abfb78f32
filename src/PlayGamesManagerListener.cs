/*
 * Callback contract reporting whether a sign-in attempt succeeded.
 */
using UnityEngine;

public interface PlayGamesManagerListener
{
	void OnSignIn(bool success);
}
