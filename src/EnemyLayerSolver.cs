/*
 * Keeps an enemy's sprites layered correctly against the player. After a 1 s delay, one loop puts
 * every renderer on BehindPlayer when the enemy is higher than the player and on InFrontOfPlayer
 * otherwise. Another loop sets z to three times y every 0.2 s, so depth follows height; for
 * example, y 2 gives z 6. SolveRotation flips the local z of the renderers to match the player's
 * side. In MapScene neither loop starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class EnemyLayerSolver : MonoBehaviour {
    public SpriteRenderer[] RenderObjects;
    private bool behindPlayer;
    private bool positivePosition;
	
	void Start () {
	    if (SceneManager.GetActiveScene().name == "MapScene") {
	        return;
	    }
		
        StartCoroutine(OrderSolver());
		StartCoroutine(ZombieOrderSolver());
	}

	private IEnumerator OrderSolver() {
		yield return new WaitForSeconds(1f);
		while (true) {
			if (transform.position.y > BattleController.Instance.Player.transform.position.y) {
				for (int i = 0; i < RenderObjects.Length; i++) {
					RenderObjects[i].sortingLayerName = "BehindPlayer";
				}
			}
			else {
				for (int i = 0; i < RenderObjects.Length; i++) {
					RenderObjects[i].sortingLayerName = "InFrontOfPlayer";
				}
			}
			yield return new WaitForSeconds(0.2f);
		}
	}

    private IEnumerator ZombieOrderSolver() {
        SolvePositionZ();
        while (true) {
            SolvePositionZ();
            yield return new WaitForSeconds(0.2f);
        }
    }

	private void SolvePositionZ() {
	    var baseY = transform.position.y;
	    gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, baseY * 3);
	}

	/// <summary>
	/// The argument is not read; the side comes from the player's x. The sign of RenderObjects[0]'s
	/// local z records the current side, so each change of side negates every z only once. This
	/// needs at least one renderer.
	/// </summary>
	public void SolveRotation(float velocity) {
		if (BattleController.Instance.Player.transform.position.x > transform.position.x) {
			if (RenderObjects[0].transform.localPosition.z < 0f) {
				for (int i = 0; i < RenderObjects.Length; i++) {
					RenderObjects[i].transform.localPosition = new Vector3(RenderObjects[i].transform.localPosition.x, RenderObjects[i].transform.localPosition.y, RenderObjects[i].transform.localPosition.z * (-1f));
				}
			}
		}
		else {
			if (RenderObjects[0].transform.localPosition.z > 0f) {
				for (int i = 0; i < RenderObjects.Length; i++) {
					RenderObjects[i].transform.localPosition = new Vector3(RenderObjects[i].transform.localPosition.x, RenderObjects[i].transform.localPosition.y, RenderObjects[i].transform.localPosition.z * (-1f));
				}
			}
		}
	}
}
