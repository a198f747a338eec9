/*
 * Rocket projectile that flies horizontally in the player's facing direction and explodes on its
 * first hit with a damageable enemy or any container. The explosion damages every enemy in
 * BattleController's active list, wherever it is. One second later it removes the splash and the
 * rocket. A rocket that hits nothing destroys itself after 3 seconds.
 */
using UnityEngine;
using System.Collections;

public class Rocket : MonoBehaviour
{
    public SpriteRenderer Sprite;
    public GameObject SplasEffect;
    public GameObject Trace;

    private Coroutine destroyerCoroutine;
    private bool exploded;

    public int Damage;

    void Start()
    {
        // Flies at 30 units a second to the right, or at -30 and turned 180 degrees about y when
        // the player faces left.
        float direction = 30;
        if (!BattleController.Instance.Player.gameObject.transform.rotation.y.Equals(0))
        {
            direction = -30;
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        GetComponent<Rigidbody2D>().velocity = new Vector2(direction, 0);
        destroyerCoroutine = StartCoroutine(selfDestroyer());
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        Enemy enemy = coll.gameObject.GetComponent<Enemy>();
        if (enemy)
        {
            // An undamageable enemy returns before the container check, so the rocket passes
            // through that object.
            if (enemy.EnemyCantBeDamaged) return;
            // Stopping the 3-second destroyer keeps the rocket alive for the one-second splash.
            StopCoroutine(destroyerCoroutine);
            StartCoroutine(startSplash());
        }

        Container container = coll.gameObject.GetComponent<Container>();
        if (container)
        {
            StopCoroutine(destroyerCoroutine);
            StartCoroutine(startSplash());
        }
    }

    IEnumerator startSplash()
    {
        // Only the first hit splashes; later touches of the stopped rocket are ignored.
        if (exploded) yield break;
        exploded = true;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GameObject splashGo = Instantiate(SplasEffect);
        splashGo.transform.position = transform.position;
        Sprite.color = new Color(1, 1, 1, 0);
        Trace.SetActive(false);

        yield return new WaitForSeconds(0.1f);

        Debug.LogError(BattleController.Instance.ActiveEnemies.Count);

        for (int i = BattleController.Instance.ActiveEnemies.Count - 1; i >= 0; i--)
        {
            Enemy enemy = BattleController.Instance.ActiveEnemies[i];
            enemy.GetDamage(Damage + BattleController.Instance.PlayerDamageModificator);
        }

        yield return new WaitForSeconds(0.9f);

        Destroy(splashGo);
        Destroy(gameObject);
    }

    IEnumerator selfDestroyer()
    {
        yield return new WaitForSeconds(3);
        Destroy(gameObject);
    }
}
