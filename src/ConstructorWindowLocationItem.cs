/*
 * Location entry in the constructor: a click sends its location object, name and large sprite to
 * the wizard's location step.
 */
using UnityEngine;

public class ConstructorWindowLocationItem : MonoBehaviour
{

    public GameObject CurrentSelectionItem;
    public GameObject CurrentLocation;
    public UI2DSprite LocationSprite;
    public Sprite LocationBIGSprite;
    public string Name;

    public void OnClickLocaiton()
    {
        MapUI.Instance.Constructor.OnClickLocation(CurrentLocation, Name, LocationBIGSprite);
    }

    public void MarkLocation(GameObject LocationSelection)
    {
        // Compared by object reference; any other location, or null, dims the sprite.
        if (LocationSelection == CurrentLocation)
        {
            LocationSprite.color = new Color(1f, 1f, 1f, 1f);
        }
        else
        {
            LocationSprite.color = new Color(0.3f, 0.3f, 0.3f, 1f);
        }


    }




}
