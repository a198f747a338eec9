/*
 * Runs a two-tab shop window. OpenWeapons and OpenBoosts switch which tab content is active,
 * recolour the tab sprites and size that tab's scrolling grid from ShopBaseSprite's current size.
 * Clicks on weapon and boost items record the selection in private fields through ShowWeaponInfo
 * and ShowBoostInfo. OnClickEquipBoost then passes the recorded boost to the map's equip window.
 * The weapon tab is laid out twice, once immediately and again at frame end.
 */
using UnityEngine;
using System.Collections;

public class AddLivesWindow : MonoBehaviour {

    public UI2DSprite ShopBaseSprite;

    public GameObject WeaponsShop;
    public GameObject BoostsShop;

    public UI2DSprite WeaponShopSprite;
    public UI2DSprite BoostsShopSprite;

    public GameObject buttonClose;

    /// <summary>
    /// Tab colours: the inactive tab sprite gets this darker teal and the active one gets the
    /// brighter cyan below.
    /// </summary>
    private Color closed = new Color(35.0f / 255.0f, 134.0f / 255.0f, 146.0f / 255.0f);
    private Color opened = new Color(0, 227.0f / 255.0f, 1);

    void Start()
    {
        // Anchored to the map UI with a top offset of -12% of screen height, the same rule the
        // about window uses.
        ShopBaseSprite.SetAnchor(MapUI.Instance.gameObject, 0, 0, 0, (int)(-Screen.height * 0.12f));
    }

    #region Weapons Shop
    [Header("Weapons")]
    public UIPanel WeaponsUIPanel;
    public UIGrid WeaponsGrid;
    public UI2DSprite[] WeaponSprites;
    public GameObject ButtonBuyWeapon;
    public GameObject ButtonEquipWapon;
    public GameObject WeaponShopPanelPositionGO;

    private int currentWeapon;

    private PlayerCurrency currentWeaponCurrency;
    private int currentWeaponPrice;
    private int currentWeaponNumber;

    public void OpenWeapons()
    {
        WeaponShopSprite.color = opened;
        BoostsShopSprite.color = closed;
        BoostsShop.SetActive(false);
        WeaponsShop.SetActive(true);

        SetWeaponGridPerfect();

        // waiter repeats the whole tab switch and grid layout after the current frame ends; the
        // boost tab gets no such second pass.
        StartCoroutine(waiter());
    }

    IEnumerator waiter()
    {
        yield return new WaitForEndOfFrame();
        WeaponShopSprite.color = opened;
        BoostsShopSprite.color = closed;
        BoostsShop.SetActive(false);
        WeaponsShop.SetActive(true);

        SetWeaponGridPerfect();
    }

    public void OpenBoosts()
    {
        WeaponShopSprite.color = closed;
        BoostsShopSprite.color = opened;
        WeaponsShop.SetActive(false);
        BoostsShop.SetActive(true);

        SetBoostGridPerfect();
    }

    public void CloseShop()
    {
        gameObject.SetActive(false);
    }

    void SetWeaponGridPerfect()
    {
        // Grid metrics come from the base sprite. For a 1000×600 sprite, height is 420, the clip
        // region is 1000×394.8, cells are 220 wide and 378 high, and each item sprite is 198×378.
        float width = ShopBaseSprite.width;
        float height = ShopBaseSprite.height * 0.7f;

        WeaponsUIPanel.baseClipRegion = new Vector4(0, 0, width, height * 0.94f);
        // Zeroing the clip offset and moving the panel onto the marker object returns the scrolled
        // content to its start before the grid is repositioned.
        WeaponsUIPanel.clipOffset = Vector2.zero;

        WeaponsUIPanel.gameObject.transform.position = WeaponShopPanelPositionGO.transform.position;

        WeaponsGrid.cellHeight = (int)(height * 0.90f);
        WeaponsGrid.cellWidth = (int)(width * 0.22f);

        for (int i = 0; i < WeaponSprites.Length; ++i)
        {
            WeaponSprites[i].width = (int)(WeaponsGrid.cellWidth * 0.90f);
            WeaponSprites[i].height = (int)WeaponsGrid.cellHeight;
        }

        // Lays the grid's children out again using the cell sizes set above.
        WeaponsGrid.Reposition();
    }

    public void ShowWeaponInfo(int weaponNumber, int weaponPrice, PlayerCurrency weaponCurency)
    {
        currentWeaponNumber = weaponNumber;
        currentWeaponPrice = weaponPrice;
        currentWeaponCurrency = weaponCurency;

        currentWeapon = weaponNumber;

        // Exactly one of the two buttons ends up visible: Buy when the gun isn't owned, Equip when
        // it is.
        ButtonBuyWeapon.SetActive(!PlayerDataHandler.IsPlayerHaveThisGun(weaponNumber));

        ButtonEquipWapon.SetActive(PlayerDataHandler.IsPlayerHaveThisGun(weaponNumber));

    }
    #endregion

    #region Boosts Shop
    [Header("Free Curency")]
    public UIPanel BoostsUIPanel;
    public UIGrid BoostsGrid;
    public UI2DSprite[] BoostSprites;
    public GameObject ButtonBuyBoost;
    public GameObject BoostsShopPanelPositionGO;

    private int currentBoost;

    void SetBoostGridPerfect()
    {
        // Uses the same sizing rule as the weapon grid, applied to the boost panel, its sprites
        // and its own marker object.
        float width = ShopBaseSprite.width;
        float height = ShopBaseSprite.height * 0.7f;

        BoostsUIPanel.baseClipRegion = new Vector4(0, 0, width, height * 0.94f);
        BoostsUIPanel.clipOffset = Vector2.zero;

        BoostsUIPanel.gameObject.transform.position = BoostsShopPanelPositionGO.transform.position;

        BoostsGrid.cellHeight = (int)(height * 0.90f);
        BoostsGrid.cellWidth = (int)(width * 0.22f);

        for (int i = 0; i < BoostSprites.Length; ++i)
        {
            BoostSprites[i].width = (int)(BoostsGrid.cellWidth * 0.90f);
            BoostSprites[i].height = (int)BoostsGrid.cellHeight;
        }

        BoostsGrid.Reposition();
    }

    public void ShowBoostInfo(int boostNumber)
    {
        currentBoost = boostNumber;
    }

    public void OnClickEquipBoost()
    {
        // Passes the boost last recorded by ShowBoostInfo, which is 0 before any boost has been
        // chosen; false selects the boost case, where weapons pass true.
        MapUI.Instance.EquipWindow.Show(false, currentBoost);
    }
    #endregion
}
