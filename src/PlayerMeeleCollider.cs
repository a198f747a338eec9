/*
 * Keeps lists of the enemies and containers now inside the player's melee trigger, and on a melee
 * attack damages whatever is still inside after a short wind-up. Trigger enter and exit, together
 * with BattleController's death and blow-up events, keep the lists current. The same trigger also
 * reports touching the object named endOfMap through the player's PlayerTouchEndOfMission
 * callback, which the quests use to finish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMeeleCollider : MonoBehaviour
{
    public List<Enemy> EnemiesInMeeleRange;
    public List<Container> ContainersInMeeleRange;

    /// <summary>
    /// Damage lands 0.3 seconds later, on the targets in range at that moment rather than at the
    /// moment of the call.
    /// </summary>
    public void AttackMeele(int damage)
    {
        StartCoroutine(meeleAttackPauser(0.3f, damage));
    }

    IEnumerator meeleAttackPauser(float time, int damage)
    {
        yield return new WaitForSeconds(time);

        // Runs backward so that an entry removed during the loop, for example by OnEnemyDeath
        // below, does not shift one not yet visited.
        for (int i = EnemiesInMeeleRange.Count - 1; i >= 0; i--)
        {
            EnemiesInMeeleRange[i].GetDamage(damage);
        }

        for (int i = ContainersInMeeleRange.Count - 1; i >= 0; i--)
        {
            ContainersInMeeleRange[i].GetDamage(damage);
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        Enemy enemy = coll.gameObject.GetComponent<Enemy>();
        // Contains keeps the same object from being listed twice.
        if (enemy)
            if (!EnemiesInMeeleRange.Contains(enemy))
                EnemiesInMeeleRange.Add(enemy);

        Container container = coll.gameObject.GetComponent<Container>();
        if (container)
            if (!ContainersInMeeleRange.Contains(container))
                ContainersInMeeleRange.Add(container);

        if (coll.name == "endOfMap")
        {
            Debug.LogError("endOfMap");
            if (BattleController.Instance.Player.PlayerTouchEndOfMission != null)
                BattleController.Instance.Player.PlayerTouchEndOfMission();
        }
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        Enemy enemy = coll.gameObject.GetComponent<Enemy>();
        if (enemy)
            if (EnemiesInMeeleRange.Contains(enemy))
                EnemiesInMeeleRange.Remove(enemy);

        Container container = coll.gameObject.GetComponent<Container>();
        if (container)
            if (ContainersInMeeleRange.Contains(container))
                ContainersInMeeleRange.Remove(container);
    }

    void Start()
    {
        // In MapScene no death or blow-up events are subscribed, so the lists change only through
        // trigger exits.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MapScene")
            return;
        BattleController.Instance.OnEnemyDeath += OnEnemyDeath;
        BattleController.Instance.OnContainerBlow += OnContainerBlowed;
    }

    void OnEnemyDeath(Enemy enemy)
    {
        if (EnemiesInMeeleRange.Contains(enemy))
        {
            EnemiesInMeeleRange.Remove(enemy);
        }
    }
    void OnContainerBlowed(Container container)
    {
        if (ContainersInMeeleRange.Contains(container))
        {
            ContainersInMeeleRange.Remove(container);
        }
    }
}
