using UnityEngine;

/// <summary>
/// A coin at a coin spawn point; a fired ball that touches it collects its score and is used up.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class CoinZuma : Coin
{
	public int score;

	private void OnTriggerEnter2D(Collider2D other)
	{
		Ball ball = other.GetComponent<Ball>();
		// Only a ball in flight collects it; balls of the chain have a path.
		if (ball == null || ball.path != null)
		{
			return;
		}
		The.level.AddCoinScore(score, ball);
		Destroy(gameObject);
	}
}
