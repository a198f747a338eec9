/*
 * Fires a projectile that moves in the player's facing direction. It damages the first enemy or
 * container it touches and destroys itself on a hit, or after three seconds otherwise. AddYSpeed
 * can add one upward or downward push at the end of a frame.
 */
using System;
using System.Collections;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public float rotation;
    public int Damage;
    private Coroutine destroyerCoroutine;
    private bool hitSomething;
    /// <summary>
    /// Its velocity is set once, here: 60 along x and rotation*1.5 along y. When the player's
    /// rotation has a nonzero y, both are negated and the bullet is mirrored. For rotation 10 that
    /// gives (60, 15) one way and (-60, -15) the other. The rotation value must be set before Start
    /// runs.
    /// </summary>
    private void Start()
    {
        float xSpeed = 60f;
        float ySpeed = rotation * 1.5f;
        Quaternion playerRotation = BattleController.Instance.Player.gameObject.transform.rotation;
        if (!playerRotation.y.Equals(0))
        {
            xSpeed *= -1;
            transform.rotation = Quaternion.Euler(0f, 180f, -rotation);
            ySpeed *= -1;
        }
        else
        {
            transform.rotation = Quaternion.Euler(0f, 0f, rotation);
        }
        GetComponent<Rigidbody2D>().velocity = new Vector2(xSpeed, ySpeed);
        destroyerCoroutine = StartCoroutine(selfDestroyer());
    }

    public void AddYSpeed(float direction)
    {
        StartCoroutine(bulletchanger(direction));
    }
    private IEnumerator bulletchanger(float direction = 0f)
    {
        yield return new WaitForEndOfFrame();
        // A single push of direction*100 is applied to the body.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, direction * 100f));
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        // The destroy waits for the frame's end, so a second collider in the same step is ignored.
        if (hitSomething) return;
        Enemy enemy = coll.gameObject.GetComponent<Enemy>();

        if (enemy)
        {
            // An enemy that can't be damaged lets the bullet pass on untouched.
            if (enemy.EnemyCantBeDamaged) return;
            enemy.GetDamage(Damage + BattleController.Instance.PlayerDamageModificator);
            hitSomething = true;
            StopCoroutine(destroyerCoroutine);
            Destroy(gameObject);
        }
        Container container = coll.gameObject.GetComponent<Container>();
        if (container)
        {
            // Containers take the bullet's raw Damage, without the player damage modifier.
            container.GetDamage(Damage);
            hitSomething = true;
            StopCoroutine(destroyerCoroutine);
            Destroy(gameObject);
        }
    }
    private IEnumerator selfDestroyer()
    {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }
}
