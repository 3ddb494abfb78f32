using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{

	AsyncOperation async;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void LoadSceneAsync ()
	{
		// Runs AsyncCheck, which loads the main menu.
		StartCoroutine (AsyncCheck ());
	}

	IEnumerator AsyncCheck ()
	{
		Debug.Log ("start");
		Debug.Log (SceneManager.sceneCount);

		// 씬 로드
		async = SceneManager.LoadSceneAsync ("MainMenu", LoadSceneMode.Single);

		// 씬 강제 전환 비활성
		async.allowSceneActivation = false;

		// 로딩 완료 될 때 까지 반복
		while (!async.isDone) {
			Debug.Log ("loop");
			Debug.Log (SceneManager.sceneCount);


			// 타이틀씬 + 로딩씬 = 2씬
			if(SceneManager.sceneCount > 1)
			{
				// While activation is held, isDone stays false, so setting it here is what lets
				// the loop end.
				async.allowSceneActivation = true;
			}

			yield return new WaitForEndOfFrame ();
		}
		Debug.Log ("end");

	}

	IEnumerator AsyncTest ()
	{
		Debug.Log ("start");
		int i = 0;
		while (i < 10) {
			Debug.Log (i);
			i++;
			// The break at 5 ends the loop before the limit of 10, so 0 to 4 are logged with four
			// frame waits.
			if (i == 5) {
				break;
			}
			yield return new WaitForEndOfFrame ();
		}
		Debug.Log ("end");
	}


}
