using UnityEngine;

/// <summary>
/// Calls OnResize at Start and again whenever the screen size changes.
/// </summary>
public abstract class ScreenSizeListener : MonoBehaviour
{
    private int width;
    private int height;

    protected abstract void OnResize();

    protected void Start()
    {
        Resize();
    }

    protected void Update()
    {
        if (Screen.width != width || Screen.height != height)
        {
            Resize();
        }
    }

    private void Resize()
    {
        width = Screen.width;
        height = Screen.height;
        OnResize();
    }
}
