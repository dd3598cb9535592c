/*
 * Loads a scene through an intermediate Loading scene: LoadScene stores the target in a static
 * field, which survives the scene change, and the Loading scene's Start waits three seconds before
 * loading it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
  static string scene = string.Empty;
  
  float endTime = 3;

    public static void LoadScene(string _scene)
    {
        scene = _scene;
        SceneManager.LoadScene("Loading");
        Debug.Log("scene" + scene);
    }

    IEnumerator Start()
    {
        // WaitForSeconds uses scaled time, so a time scale of zero would stall the wait.
        Time.timeScale = 1;
        yield return new WaitForSeconds(endTime);
        SceneManager.LoadSceneAsync(scene);
        yield return null;
  }

}
