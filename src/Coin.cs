using UnityEngine;

/// <summary>
/// The base of the level's coins.
/// </summary>
public class Coin : MonoBehaviour
{
	/// <summary>
	/// A coin left when the level ends goes away.
	/// </summary>
	public virtual void OnLevelFinished()
	{
		Destroy(gameObject);
	}
}
