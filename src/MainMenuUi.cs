using UnityEngine;

/// <summary>
/// The menu's UI; its loading bar shows the progress of a scene being loaded.
/// </summary>
public class MainMenuUi : MonoBehaviour
{
    public static float progress;
    private static MainMenuUi live;

    public UISlider loadingBar;

    private void Awake()
    {
        live = this;
    }

    public static void SetProgress(float value)
    {
        progress = value;
        if (live != null)
        {
            live.loadingBar.value = value;
        }
    }
}
