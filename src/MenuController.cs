using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Base of the scene menus: save set-up, and a scene load that waits for the fade's end.
/// </summary>
public class MenuController : MonoBehaviour
{
	public AudioSource _tapAudioSource;
	AsyncOperation _loadOperation;

	public void Init ()
	{
		Helper.InitSaveData ();
	}

	/// <summary>
	/// Starts loading the scene in the background; ExcuteLoadScene lets it in.
	/// </summary>
	public void LoadScene (string sceneName)
	{
		_loadOperation = SceneManager.LoadSceneAsync (sceneName);
		_loadOperation.allowSceneActivation = false;
	}

	public void LoadScene (int buildIndex)
	{
		_loadOperation = SceneManager.LoadSceneAsync (buildIndex);
		_loadOperation.allowSceneActivation = false;
	}

	/// <summary>
	/// Called at the fade's end, through ScreenFader.ExecuteLoadLevel.
	/// </summary>
	public void ExcuteLoadScene ()
	{
		_loadOperation.allowSceneActivation = true;
	}
}
