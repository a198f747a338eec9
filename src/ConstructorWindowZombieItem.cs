/*
 * Zombie entry in the constructor: a click sends its prefab and name to the wizard's zombie step.
 */
using UnityEngine;

public class ConstructorWindowZombieItem : MonoBehaviour {

    public GameObject SelectedGO;
    public GameObject Zombie;
    public UI2DSprite ZombieSprite;
    public string ZombieName;
    public bool IsBoss;
    public void OnClickZombie() {
        MapUI.Instance.Constructor.OnClicZombie(Zombie,ZombieName);
    }

    /// <summary>
    /// Full colour if Zombie is found in the array by reference, dark otherwise, including for an
    /// empty array.
    /// </summary>
    public void MarkZombieSelection(GameObject[] zombies) {

       for (int i = 0; i < zombies.Length; i++)
       { 
           if (zombies[i] == Zombie)
           {
               ZombieSprite.color = new Color(1f, 1f, 1f, 1f);
               return;
           }
        }
        ZombieSprite.color = new Color(0.3f, 0.3f, 0.3f, 1f);
    }
}
