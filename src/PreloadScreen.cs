using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads a scene with its progress shown, then calls onLoaded (if given) once the new scene is in.
/// </summary>
public static class PreloadScreen
{
    public static void Load(int scene, Action onLoaded, Action<float> setProgress, MonoBehaviour runner)
    {
        ScenesLogic.LoadScene(scene, setProgress, runner);
        WhenLoaded(onLoaded, runner);
    }

    public static void Load(string scene, Action onLoaded, Action<float> setProgress, MonoBehaviour runner)
    {
        ScenesLogic.LoadScene(scene, setProgress, runner);
        WhenLoaded(onLoaded, runner);
    }

    /// <summary>
    /// A marker left in the current scene goes when the new scene replaces it.
    /// </summary>
    private static void WhenLoaded(Action onLoaded, MonoBehaviour runner)
    {
        if (onLoaded != null)
        {
            runner.StartCoroutine(WaitForSceneChange(new GameObject("PreloadScreen"), onLoaded));
        }
    }

    private static IEnumerator WaitForSceneChange(GameObject marker, Action onLoaded)
    {
        while (marker != null)
        {
            yield return null;
        }
        onLoaded();
    }
}
