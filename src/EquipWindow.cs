/*
 * Swaps an item into one of three active slots: Show sets gun or boost mode and the item number,
 * then draws the current slots from PlayerDataHandler. Clicking slot 1, 2 or 3 saves the item
 * there, redraws, closes the window and reopens the matching shop tab. Show or SetInfo must run
 * before a slot click, since the mode and number are read from fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipWindow : MonoBehaviour {

    public Image Obj1, Obj2, Obj3;
    public Sprite PlusSignSprite;

    public Sprite[] BoostSprites;

    /// <summary>
    /// Both fields are set only in SetInfo and read by the slot click handlers.
    /// </summary>
    bool weaponMode;
    int newItemNumber;

    public System.Action OnClosing;

    public void Show(bool isWeapon, int currentNumber) {
        SetInfo(isWeapon,currentNumber);
        gameObject.GetComponent<WindowsAnimation>().OpenWindow();
    }
    
    
    public void SetInfo(bool isWeapon, int currentNumber) {
        weaponMode = isWeapon;
        newItemNumber = currentNumber;
        SetSprites();
    }

    void SetSprites() {
        if (weaponMode)
        {
            int gun1 = PlayerDataHandler.GetPlayerActiveGun(0);
            // Stored gun 0 means an empty slot and shows the plus sign; any other number loads
            // Guns/<number> for its sprite.
            if (gun1 != 0)
            {
                Obj1.sprite = ((RangeWeapon)Resources.Load("Guns/" + gun1)).GunSprite;
            }
            else
            {
                Obj1.sprite = PlusSignSprite;
            }

            int gun2 = PlayerDataHandler.GetPlayerActiveGun(1);
            if (gun2 != 0)
            {
                Obj2.sprite = ((RangeWeapon)Resources.Load("Guns/" + gun2)).GunSprite;
            }
            else
            {
                Obj2.sprite = PlusSignSprite;
            }

            int gun3 = PlayerDataHandler.GetPlayerActiveGun(2);
            if (gun3 != 0)
            {
                Obj3.sprite = ((RangeWeapon)Resources.Load("Guns/" + gun3)).GunSprite;
            }
            else
            {
                Obj3.sprite = PlusSignSprite;
            }
        }
        else
        {

            // Boost numbers index BoostSprites directly with no empty-slot branch, so the array
            // needs an entry for every value GetPlayerActiveBoost can return.
            int boost1 = PlayerDataHandler.GetPlayerActiveBoost(0);
            Obj1.sprite = BoostSprites[boost1];


            int boost2 = PlayerDataHandler.GetPlayerActiveBoost(1);
            Obj2.sprite = BoostSprites[boost2];

            int boost3 = PlayerDataHandler.GetPlayerActiveBoost(2);
            Obj3.sprite = BoostSprites[boost3];

        }
    }

    /// <summary>
    /// Example: after Show(true, 5) this makes gun 5 the active gun in slot index 0.
    /// </summary>
    public void OnClickChange1() {
        if (weaponMode)
        {
            PlayerDataHandler.SetPlayerActiveGun(0, newItemNumber);
        }
        else
        {
            PlayerDataHandler.SetPlayerActiveBoost(0, newItemNumber);
        }
        SetSprites();
        OnClickCloseWindow();

    }

    public void OnClickChange2()
    {
        if (weaponMode)
        {
            PlayerDataHandler.SetPlayerActiveGun(1, newItemNumber);
        }
        else
        {
            PlayerDataHandler.SetPlayerActiveBoost(1, newItemNumber);
        }
        SetSprites();
        OnClickCloseWindow();
    }

    public void OnClickChange3()
    {
        if (weaponMode)
        {
            PlayerDataHandler.SetPlayerActiveGun(2, newItemNumber);
        }
        else
        {
            PlayerDataHandler.SetPlayerActiveBoost(2, newItemNumber);
        }
        SetSprites();
        OnClickCloseWindow();
    }



    void Close()
    {
        gameObject.GetComponent<WindowsAnimation>().CloseWindow();
    }

    /// <summary>
    /// Closes first, then reopens the weapon or boost shop tab per the current mode.
    /// </summary>
    public void OnClickCloseWindow()
    {
        Debug.Log("EquipWindow@ metod: OnClickCloseWindow()");
        Close();
        if (weaponMode)
        {
            MapUI.Instance.Shop.GetComponent<ShopWindow>().OpenWeaponShop();
           
        }
        else
        {
            MapUI.Instance.Shop.GetComponent<ShopWindow>().OpenBoostShop();
        }
    }
}
