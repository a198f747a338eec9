/*
 * A quest pickup that checks every 0.2 s until the player is within 6 units, then steers toward
 * the player at speed 4, re-aiming every 0.2 s. On contact with the player it plays a sound chosen
 * by the object's name, fires the battle's QuestItemCollected callback and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class QuestCollectionItem : LootItem {
	public Rigidbody2D itemRigidbody;
	private float playerDetectionDelta;
	private float distanceOnMovementStart;
	private float movementSpeed;

	void Start() {
		// Start overwrites the rigidbody reference and all three settings, so these values are
		// fixed whatever was set beforehand.
		itemRigidbody = GetComponent<Rigidbody2D>();
		playerDetectionDelta = 0.2f;
		distanceOnMovementStart = 6f;
		movementSpeed = 4f;

		StartCoroutine(collectDetector());
	}

	private IEnumerator collectDetector() {
		while (true) {
			yield return new WaitForSeconds(playerDetectionDelta);
			var distance = Vector2.Distance(itemRigidbody.position, BattleController.Instance.Player.PlayerRigidbody.position);
			if (distance < distanceOnMovementStart) {
				break;
			}
		}
		while (true) {
			yield return new WaitForSeconds(0.2f);
			var finalSpeed = -(itemRigidbody.position - BattleController.Instance.Player.PlayerRigidbody.position).normalized * movementSpeed;
			itemRigidbody.velocity = finalSpeed;
		}
	}

	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.GetComponent<PlayerCharacter>()) {
            // An object with any other name is still collected but plays no sound.
            switch (gameObject.name) {
                case "vodka":
                    SoundsController.Instance.PlaySound(Sounds.TakeVodka);
                    break;
                case "sgushenka":
                    SoundsController.Instance.PlaySound(Sounds.TakeSgushenka);
                    break;
            }
			GetCollected();
		}

	}

	public override void GetCollected() {
		base.GetCollected();
	    if (BattleController.Instance.QuestItemCollected != null) {
	        BattleController.Instance.QuestItemCollected.Invoke();
	    }
		Destroy(gameObject);
	}
}
