using UnityEngine;

/// <summary>
/// The tutorial screen prefab held by GamePrefabs.
/// </summary>
public class TutorialScreen : MonoBehaviour
{
}
