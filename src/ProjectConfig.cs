using UnityEngine;

/// <summary>
/// The project's settings, on the "ProjectConfig" prefab in Resources.
/// </summary>
public class ProjectConfig : MonoBehaviour
{
    public string codename = "Zuma";
    public string bundleID = "com.example.zumaballs";
    public string gameGroup = "zuma";
    public string gamePrefabsPath = "GamePrefabs";
}
