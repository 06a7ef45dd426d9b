/*
 * Starts loading the MainMenu scene asynchronously as soon as this object starts; the coroutine
 * waits until the load completes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TheFirstShow : DALLETROBase {
    public SceneTurn aSceneTurn;
    // Use this for initialization
    IEnumerator Start () {

        AsyncOperation asy = SceneManager.LoadSceneAsync("MainMenu");
        yield return asy;
    }

    void Update () {
    }
}
