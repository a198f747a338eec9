/*
 * Hero entry in the constructor list: a click reads the prefab's stats, sends them to the
 * constructor window for its labels and asks it to show a preview copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConstructorWindowHeroItem : MonoBehaviour
{

    public GameObject CurrentSelectionItem;
    public GameObject HeroObject;
    public Image HeroSprite;
    public string Name;

    public float rang;
    public float speed;
    public float health;

    void Start()
    {
        Debug.Log(Name);
    }

    public void OnClickHero()
    {

      
        // Refreshes rang, speed and health from the prefab's PlayerCharacter, replacing any
        // Inspector values.
        getAttrib();

        MapUI.Instance.Constructor.OnClickHero(HeroObject, Name, rang, speed, health);





        MapUI.Instance.Constructor.ShowHero(HeroObject);

       

    }

    void getAttrib()
    {
         rang = HeroObject.GetComponent<PlayerCharacter>().GetRang();
         speed = HeroObject.GetComponent<PlayerCharacter>().GetSpeed();
         health = HeroObject.GetComponent<PlayerCharacter>().GetHealth();

    }

    /// <summary>
    /// True gives full colour and an orange frame; false greys both the hero image and the frame.
    /// </summary>
    public void MarkHeroSelection(bool currentHero)
    {

        CurrentSelectionItem.SetActive(true);
       
        if(currentHero)
        {
            HeroSprite.color = new Color(1, 1, 1, 1);

            CurrentSelectionItem.SetActive(true);
            CurrentSelectionItem.GetComponent<UI2DSprite>().color = new Color(1f, 0.63529414f, 0f, 1);
        }
        else
        {
            HeroSprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);

            CurrentSelectionItem.GetComponent<UI2DSprite>().color = new Color(0.57254905f, 0.57254905f, 0.57254905f, 1);
        }
    }

}
