/*
 * A falling bonus that touches a collider carrying a Cannon applies its effect: either the level's
 * energy debuff or the booster mapped from its coin type. It then plays the pickup sound, destroys
 * itself and decrements the level's flying-object count.
 */
using UnityEngine;

[RequireComponent(typeof(Collider2D))]
public class BonusFalling : CoinFalling {
	
	void OnTriggerEnter2D(Collider2D collider) {
		var cannon = collider.GetComponent<Cannon>();
		if (cannon == null) {
			return;
		}
		
		if (type == CoinType.Debuff) {
			The.level.AddEnergy(The.level.energyDebuff);
		} else {
			var booster = CoinHelper.GetBooster(type);
			if (booster != null) {
				The.level.UseBooster(booster.Value);
			} else {
				Debug.LogError("Booster type not configured for coin: " + type);
			}
		}
		
		PlayCollectedSound();
		
		Destroy(this.gameObject);
		
		The.level.DecFlyingObjects();
	}
	
}
