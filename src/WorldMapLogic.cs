using UnityEngine;

/// <summary>
/// The map scene's logic; paused and resumed with the game.
/// </summary>
public class WorldMapLogic : MonoBehaviour
{
    private static WorldMapLogic live;

    private void Awake()
    {
        live = this;
    }

    public static void Pause()
    {
        if (live != null)
        {
            live.enabled = false;
        }
    }

    public static void Unpause()
    {
        if (live != null)
        {
            live.enabled = true;
        }
    }
}
