/*
 * Loads a scene through an intermediate loading scene. LoadScene stores the target name, then the
 * loader scene's component waits two seconds and loads the target asynchronously while filling a
 * progress image.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{

    /// <summary>
    /// Static, so the name survives the change to the loading scene.
    /// </summary>
    private static string scene_name = string.Empty;

    public Image loaderImg;

    public static void LoadScene(string sceneName)
    {
        // Resets the time scale so that a paused game does not freeze the scaled two-second wait
        // in Start.
        Time.timeScale = 1;
        scene_name = sceneName;
        Application.LoadLevel("SceneLoader");
    }

    IEnumerator Start()
    {
        yield return new WaitForSeconds(2f);
        AsyncOperation levelloader = Application.LoadLevelAsync(scene_name);
        do
        {
            loaderImg.fillAmount = levelloader.progress;
            yield return null;
        } while (!levelloader.isDone);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
