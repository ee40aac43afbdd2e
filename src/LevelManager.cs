/*
 * Wraps scene loads and quitting; LoadNextLevel and win both load the scene whose build index
 * follows the current one.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

    public void LoadLevel(string name) {
        Debug.Log("Level load requested for: " + name);
        Application.LoadLevel(name);
    }


    public void QuitRequest() {
        Application.Quit();
    }


    public void LoadNextLevel() {
        Application.LoadLevel(Application.loadedLevel + 1);

    }
    public void win()
    {
        LoadNextLevel();
    }
}
