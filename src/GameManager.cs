/*
 * Tracks scene build indices; SetNextScene moves current into previous, then stores the new index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameManager {

    public static int previousScene;
    public static int currentScene = 0;


    public static void SetNextScene (int sceneBuildIndex)
    {
        previousScene = currentScene;
        currentScene = sceneBuildIndex;
    }
}
