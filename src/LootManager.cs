/*
 * Holds the battle coin count, which StartNew resets and CoinItem.GetCollected increments.
 */
using UnityEngine;

public class LootManager  {
    public int Coins;

	public void StartNew() {
		Coins = 0;
	}

    public void EnemyDropItemRequest(Enemy dropper) {
    }

}
