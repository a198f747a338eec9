/*
 * A coin pickup that checks every playerDetectionDelta seconds whether the player is within
 * distanceOnMovementStart, then steers toward the player, re-aiming every 0.2 s. Touching the
 * player plays a sound and collects it: the battle's CoinCollected callback fires, the battle's
 * coin count goes up by one and the object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class CoinItem : LootItem {

	public float playerDetectionDelta;
	public float distanceOnMovementStart;
	public float movementSpeed;
    public Rigidbody2D coinRigidbody;

    private void Start() {
		StartCoroutine(collectDetector());
    }

    private IEnumerator collectDetector() {
		while (true) {
			yield return new WaitForSeconds(playerDetectionDelta);
			var distance = Vector2.Distance(coinRigidbody.position, BattleController.Instance.Player.PlayerRigidbody.position);
			if (distance < distanceOnMovementStart) {
				break;
			}
		}
		while (true) {
			yield return new WaitForSeconds(0.2f);
			// Negating (coin − player) gives the direction from coin to player; normalizing then
			// scaling makes the speed movementSpeed at any distance.
			var finalSpeed = -(coinRigidbody.position - BattleController.Instance.Player.PlayerRigidbody.position).normalized * movementSpeed;
			coinRigidbody.velocity = finalSpeed;
		}
    }

    void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.GetComponent<PlayerCharacter>()) {
            SoundsController.Instance.PlaySound(Sounds.TakeCoin);
            GetCollected();
		}

	}

	public override void GetCollected() {
	    if (BattleController.Instance.CoinCollected != null) {
	        BattleController.Instance.CoinCollected.Invoke();
	    }
		base.GetCollected();
		// Stops the homing loop so it can no longer set the velocity on an object that is about to
		// be destroyed.
		StopAllCoroutines();
		BattleController.Instance.LootManager.Coins++;
		PlayCollectionAnimation();
	}

	private void PlayCollectionAnimation() {
		Destroy(gameObject);
	}
}
