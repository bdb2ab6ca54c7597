using UnityEngine;

/// <summary>
/// A bonus coin that falls from where it dropped until it is caught or leaves the screen. It counts
/// as a flying object of the level, so a win waits for it.
/// </summary>
public class CoinFalling : Coin {
	
	public CoinType type;
	
	public float speed = 3f;
	
	public AudioClip collectedSound;
	
	protected void Awake() {
		The.level.IncFlyingObjects();
	}
	
	protected void Update() {
		if (The.gameLogic.Paused) {
			return;
		}
		transform.position -= Vector3.up * speed * Time.deltaTime;
		
		// Gone once it is below the bottom edge of the camera's view.
		Camera view = Camera.main;
		if (transform.position.y < view.transform.position.y - view.orthographicSize) {
			The.level.DecFlyingObjects();
			Destroy(gameObject);
		}
	}
	
	public override void OnLevelFinished() {
		The.level.DecFlyingObjects();
		base.OnLevelFinished();
	}
	
	public void PlayCollectedSound() {
		SoundUtils.PlaySound(collectedSound, 1f);
	}
	
}
