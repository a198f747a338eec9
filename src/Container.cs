using UnityEngine;

/// <summary>
/// Breakable crate that drops a random number of Loot copies when its HP reaches zero or below.
/// </summary>
public class Container : MonoBehaviour {
    public GameObject Loot;
    public int LootLoveramount;
    public int LootUpperAmount;
    public int HP;
	public void GetDamage(int damage) {
		// A crate at zero HP has blown up already and only waits for its destroy.
		if (HP <= 0) return;
		HP -= damage;
		if (HP <= 0) {
		    BlowUp();
		}
	}

	private void BlowUp() {
	    if (BattleController.Instance.OnContainerBlow != null) {
	        BattleController.Instance.OnContainerBlow.Invoke(this);
	    }
		// The int Range excludes the upper bound, so the count runs from LootLoveramount to
		// LootUpperAmount - 1. Equal bounds give exactly that many.
		var lootAmount = UnityEngine.Random.Range(LootLoveramount, LootUpperAmount);
		for (int i = 0; i < lootAmount; i++) {
			BattleController.Instance.SpawnLootObject(gameObject, Loot);
		}
		Destroy(gameObject);
	}
}
