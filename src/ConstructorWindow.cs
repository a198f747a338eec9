/*
 * Runs a custom-mission wizard of six panels shown one at a time by setView, writing every choice
 * into the MissionSettings object loaded from Missions/666. The order is hero, weapons, location,
 * zombies, boosts, difficulty; each step writes its result into currentSettings (location on
 * click, the others in their Next method) and opens the next panel, and hero, location and zombie
 * steps refuse to advance without a choice. The weapon, zombie and boost arrays and counters are
 * rebuilt each time their panel opens. The list item components reach this window through
 * MapUI.Instance.Constructor, and OnClickStart loads scene 2 with LevelToLoad set to 666.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


public class ConstructorWindow : MonoBehaviour
{

    /// <summary>
    /// Panels of the wizard; setView shows exactly one of them.
    /// </summary>
    enum Views
    {
        HeroView,
        WeaponsView,
        LocationView,
        ZomiesView,
        BoostView,
        DifficultyView
    }

    [Header("Views")]
    public GameObject HeroView;
    public GameObject WeaponsView, LocationView, ZomiesView, BoostView, DifficultyView;
    /// <summary>
    /// Assigned only in heroViewOpener; every step writes into this object, so it must be loaded
    /// before any Next or difficulty handler runs.
    /// </summary>
    MissionSettings currentSettings;

    /// <summary>
    /// HeroPreset is the hero prefab last clicked in the hero list and also the source of the
    /// weapon-step preview copy.
    /// </summary>
    [Header("Hero Settings")]
    GameObject HeroPreset;
    public Text HeroNameLabel;
    public GameObject HeroRangLabel, HeroSpeedLabel, HeroHealthLabel;

    /// <summary>
    /// Preview instance under HeroPivot; its presence is what lets HeroOnClickNext advance.
    /// </summary>
    GameObject HeroCurrentObject;
    public GameObject HeroPivot;

    // weapons logic
    public int[] weaponsSelection; // weapons we already selected and stored, having no more then 3 items
    /// <summary>
    /// Index of the next free weapon slot, 0 to 3; 3 means all slots are filled.
    /// </summary>
    public int currentWeaponSelection;
    GameObject HeroWeaponCurrentObject; // goble GO of an hero with weapon attached

    [Header("Weapons Settings")]
    public GameObject HeroWeaponPivot;
    public Image WeaponSlot1;
    public Image WeaponSlot2;
    public Image WeaponSlot3;
    public Sprite EmptySlotImage;

    [Header("Location Settings")]
    public Text LocationNameLabel;
    public Image LocationBigSprite;

    /// <summary>
    /// Set by a location click; LocationOnClickNext waits for it.
    /// </summary>
    bool locationSelected;

    // zombie Logic
    GameObject[] zombiesSelection;
    /// <summary>
    /// zombiesSelection holds ten slots in pick order with null for empty; this counts the filled
    /// ones, 0 to 10.
    /// </summary>
    int currentZombieSelection;

    [Header("Zombie Settings")]
    public Text ZombieName_1;
    public Text ZombieName_2, ZombieName_3, ZombieName_4, ZombieName_5, ZombieName_6, ZombieName_7, ZombieName_8, ZombieName_9, ZombieName_10;
    /// <summary>
    /// True once at least one zombie is picked since the last clear; gates ZombiesOnClickNext.
    /// </summary>
    bool zombieChanged;


    //boosts
    public int currentBoostSelection;
    /// <summary>
    /// Three boosts in pick order; unpicked entries hold BoostType.Speed after ClearBoostSlot, and
    /// currentBoostSelection counts the filled ones.
    /// </summary>
    public BoostType[] boostsSelected;
    public Image Boost_1, Boost_2, Boost_3;
    public Sprite BoostNoneSprite;

    public Text DiffLabel;

    /// <summary>
    /// Opens the hero step on scene start as well as on every Open.
    /// </summary>
    void Start()
    {

        OpenHeroView();
    }

    public void Open()
    {
        OpenHeroView();
        gameObject.GetComponent<WindowsAnimation>().OpenWindow();

    }

    /// <summary>
    /// Hides all six panels first, then shows the requested one, so exactly one is active.
    /// </summary>
    void setView(Views v)
    {
        HeroView.SetActive(false);
        WeaponsView.SetActive(false);
        LocationView.SetActive(false);
        ZomiesView.SetActive(false);
        BoostView.SetActive(false);
        DifficultyView.SetActive(false);
        switch (v)
        {
            case Views.HeroView:
                HeroView.SetActive(true);
                break;
            case Views.WeaponsView:
                WeaponsView.SetActive(true);
                break;
            case Views.LocationView:
                LocationView.SetActive(true);
                break;
            case Views.ZomiesView:
                ZomiesView.SetActive(true);
                break;
            case Views.BoostView:
                BoostView.SetActive(true);
                break;
            case Views.DifficultyView:
                DifficultyView.SetActive(true);
                break;
        }
    }

    public void Close()
    {
        gameObject.GetComponent<WindowsAnimation>().CloseWindow();
    }



    public void OpenHeroView()
    {
        StartCoroutine(heroViewOpener());
    }

    /// <summary>
    /// Waits until the end of the frame, then loads the settings asset and shows the hero panel;
    /// currentSettings stays unassigned until this runs.
    /// </summary>
    IEnumerator heroViewOpener()
    {
        yield return new WaitForEndOfFrame();
        currentSettings = Resources.Load<MissionSettings>("Missions/666");
        setView(Views.HeroView);
    }

    /// <summary>
    /// Fills the hero labels from the prefab's PlayerCharacter rather than the passed numbers and
    /// remembers the prefab as HeroPreset. The level bar shows the fractional part of rang: rang
    /// 3.4 reads level 3 with the bar at 0.4.
    /// </summary>
    public void OnClickHero(GameObject HeroObject, string hero_name, float hero_rang, float hero_speed, float hero_heath)
    {
        HeroNameLabel.text = hero_name;

        HeroPreset = HeroObject;
        float rang = HeroObject.GetComponent<PlayerCharacter>().GetRang();
        float maxRang = HeroObject.GetComponent<PlayerCharacter>().GetMaxRang();

        float speed = HeroObject.GetComponent<PlayerCharacter>().GetSpeed();
        float health = HeroObject.GetComponent<PlayerCharacter>().GetHealth();

        // Overwrites the hero_name label set above with the character's FunName.
        HeroNameLabel.text = HeroObject.GetComponent<PlayerCharacter>().FunName;

        HeroRangLabel.GetComponent<ProgressBar>().SetText("Уровень:   " + Mathf.Floor(rang));
        HeroRangLabel.GetComponent<ProgressBar>().setProgress(Mathf.Abs(rang - Mathf.Floor(rang)) / 1f);

        HeroSpeedLabel.GetComponent<ProgressBar>().SetText("Скорость:   " + speed.ToString("N"));
        HeroSpeedLabel.GetComponent<ProgressBar>().setProgress(Mathf.Abs(rang / maxRang));

        HeroHealthLabel.GetComponent<ProgressBar>().SetText("Здоровь:  " + health.ToString("N"));
        HeroHealthLabel.GetComponent<ProgressBar>().setProgress(Mathf.Abs(rang / maxRang));

    }

    /// <summary>
    /// Replaces the preview: the previous instance is destroyed before the new prefab copy is
    /// parented under HeroPivot.
    /// </summary>
    public void ShowHero(GameObject heroObject)
    {
        if (HeroCurrentObject != null)
            Destroy(HeroCurrentObject);

        HeroCurrentObject = Instantiate(heroObject, HeroPivot.transform);
    }

    /// <summary>
    /// Advances only after a hero preview exists; the chosen prefab becomes the mission's Player.
    /// </summary>
    public void HeroOnClickNext()
    {
        if (HeroCurrentObject == null)
            return;
        currentSettings.Player = HeroPreset;
        OpenWeaponsView();
    }


    void OpenWeaponsView()
    {
        StartCoroutine(weaponsViewOpener());

    }

    /// <summary>
    /// weaponsSelection is reallocated before ShowWeaponWithHero because ClearWeaponSlots loops
    /// over it; every visit therefore starts with three empty slots.
    /// </summary>
    IEnumerator weaponsViewOpener()
    {
        yield return new WaitForEndOfFrame();
        weaponsSelection = new int[3];
        setView(Views.WeaponsView);
        ShowWeaponWithHero();

        ClearWeaponSlots();
    }

    /// <summary>
    /// Instantiates a fresh copy of HeroPreset under the weapon pivot; weapon clicks re-equip this
    /// copy, not the prefab.
    /// </summary>
    public void ShowWeaponWithHero()
    {
        if (HeroWeaponCurrentObject != null)
            Destroy(HeroWeaponCurrentObject);

        HeroWeaponCurrentObject = Instantiate(HeroPreset, HeroWeaponPivot.transform);

        ClearWeaponSlots();
    }

    /// <summary>
    /// Resets the slot counter and icons and fills every stored weapon number with 13, the value
    /// the duplicate check in OnClicWeapon compares against.
    /// </summary>
    public void ClearWeaponSlots()
    {
        currentWeaponSelection = 0;

        WeaponSlot1.sprite = EmptySlotImage;
        WeaponSlot2.sprite = EmptySlotImage;
        WeaponSlot3.sprite = EmptySlotImage;

        for (int i = 0; i < weaponsSelection.Length; i++)
        {
            weaponsSelection[i] = 13;
        }

    }

    /// <summary>
    /// Ignores the click with no preview hero, with all three slots taken, or when the number is
    /// already stored. Otherwise loads Guns/&lt;number&gt;, equips it on the preview, puts its
    /// UISprite in the next slot and records it. Example: clicks on 4, 7, 4 leave {4, 7, 13} with
    /// the counter at 2.
    /// </summary>
    public void OnClicWeapon(int weaponNumber)
    {
        Debug.Log("ConstructorWindow@ metod: OnClicWeapon(int weaponNumber)");

        if (HeroWeaponCurrentObject != null)
        {
            if (currentWeaponSelection >= weaponsSelection.Length) return;

            for (int i = 0; i < weaponsSelection.Length; i++)
            {
                if (weaponsSelection[i] == weaponNumber) return;
            }


            RangeWeapon Selection = Resources.Load<RangeWeapon>("Guns/" + weaponNumber);


            HeroWeaponCurrentObject.GetComponent<PlayerCharacter>().ChangeRangeWeapon(Selection);
            switch (currentWeaponSelection)
            {
                case 0:
                    WeaponSlot1.sprite = Selection.UISprite;
                    break;
                case 1:
                    WeaponSlot2.sprite = Selection.UISprite;
                    break;
                case 2:
                    WeaponSlot3.sprite = Selection.UISprite;
                    break;
            }



            weaponsSelection[currentWeaponSelection] = weaponNumber;
            currentWeaponSelection++;
        }
    }

    /// <summary>
    /// Hands over the array itself, so slots never picked reach the settings as 13; no minimum pick
    /// is enforced.
    /// </summary>
    public void WeaponsOnClickNext()
    {
        currentSettings.Weapons = weaponsSelection;
        OpenLocationView();

    }

    void OpenLocationView()
    {
        LocationView.SetActive(true);

        setView(Views.LocationView);

    }

    /// <summary>
    /// Writes the location to the settings immediately, so a later click simply replaces it.
    /// </summary>
    public void OnClickLocation(GameObject Location, string locName, Sprite locationSprite)
    {
        locationSelected = true;
        LocationNameLabel.text = locName;
        LocationBigSprite.sprite = locationSprite;
        currentSettings.MissionLocation = Location;

    }

    public void LocationOnClickNext()
    {
        if (!locationSelected) return;
        OpenZombiesView();
    }

    // #################################### ZOMBIES ZONE ############
    void OpenZombiesView()
    {
        // The array is built before ClearZombieSlots, which walks it; each visit to this step
        // starts from ten empty slots.
        zombiesSelection = new GameObject[10];
        currentZombieSelection = 0;
        ClearZombieSlots();

        setView(Views.ZomiesView);

    }

    /// <summary>
    /// Rejects the click when all ten slots are full or the same zombie object is already stored; a
    /// null zombie also matches an empty slot and is ignored. Otherwise its name goes into the
    /// label for the next slot.
    /// </summary>
    public void OnClicZombie(GameObject zombieClicked, string zombieName)
    {

        if (currentZombieSelection >= zombiesSelection.Length) return;

        for (int i = 0; i < zombiesSelection.Length; i++)
        {
            if (zombiesSelection[i] == zombieClicked) return;
        }

        zombieChanged = true;


        switch (currentZombieSelection)
        {
            case 0:
                ZombieName_1.text = zombieName;
                break;
            case 1:
                ZombieName_2.text = zombieName;
                break;
            case 2:
                ZombieName_3.text = zombieName;
                break;
            case 3:
                ZombieName_4.text = zombieName;
                break;
            case 4:
                ZombieName_5.text = zombieName;
                break;
            case 5:
                ZombieName_6.text = zombieName;
                break;
            case 6:
                ZombieName_7.text = zombieName;
                break;
            case 7:
                ZombieName_8.text = zombieName;
                break;
            case 8:
                ZombieName_9.text = zombieName;
                break;
            case 9:
                ZombieName_10.text = zombieName;
                break;
        }


        zombiesSelection[currentZombieSelection] = zombieClicked;
        currentZombieSelection++;

    }

    /// <summary>
    /// Empties every slot and label and clears zombieChanged, so ZombiesOnClickNext refuses until a
    /// new pick.
    /// </summary>
    public void ClearZombieSlots()
    {

        for (int i = 0; i < zombiesSelection.Length; i++)
        {
            zombiesSelection[i] = null;
        }

        currentZombieSelection = 0;

        ZombieName_1.text = string.Empty;
        ZombieName_2.text = string.Empty;
        ZombieName_3.text = string.Empty;
        ZombieName_4.text = string.Empty;
        ZombieName_5.text = string.Empty;
        ZombieName_6.text = string.Empty;
        ZombieName_7.text = string.Empty;
        ZombieName_8.text = string.Empty;
        ZombieName_9.text = string.Empty;
        ZombieName_10.text = string.Empty;

        zombieChanged = false;

    }

    /// <summary>
    /// Needs at least one pick; the null gaps are dropped, so three picks give Zombies an array of
    /// length three.
    /// </summary>
    public void ZombiesOnClickNext()
    {
        if (!zombieChanged) return;

        List<GameObject> chosenZombies = new List<GameObject>();

        foreach (GameObject item in zombiesSelection)
        {
            if (item != null)
                chosenZombies.Add(item);
        }

        currentSettings.Zombies = chosenZombies.ToArray();

        OpenBoostView();
    }

    // ################################ BOOSTS ZONE #################

    void OpenBoostView()
    {
        // Allocated before ClearBoostSlot, which loops over the array.
        boostsSelected = new BoostType[3];
        currentBoostSelection = 0;
        ClearBoostSlot();
        setView(Views.BoostView);

    }

    /// <summary>
    /// Boosts are not checked for duplicates, so one type can fill all three slots; a fourth click
    /// is ignored.
    /// </summary>
    public void OnClickBoost(BoostType boostItem, Sprite sprite)
    {
        if (currentBoostSelection >= boostsSelected.Length) return;

        switch (currentBoostSelection)
        {
            case 0:
                Boost_1.sprite = sprite;
                break;
            case 1:
                Boost_2.sprite = sprite;
                break;
            case 2:
                Boost_3.sprite = sprite;
                break;
        }

        boostsSelected[currentBoostSelection] = boostItem;
        currentBoostSelection++;
    }

    /// <summary>
    /// Resets the counter, sets every entry to BoostType.Speed and shows the none sprite in all
    /// three icons.
    /// </summary>
    public void ClearBoostSlot()
    {
        currentBoostSelection = 0;

        for (int i = 0; i < boostsSelected.Length; i++)
        {
            boostsSelected[i] = BoostType.Speed;
        }

        Boost_1.sprite = BoostNoneSprite;
        Boost_2.sprite = BoostNoneSprite;
        Boost_3.sprite = BoostNoneSprite;
    }

    /// <summary>
    /// Passes the array itself; zero to three picks are accepted.
    /// </summary>
    public void BoostsOnClickNext()
    {
        currentSettings.BoostsInConstructor = boostsSelected;
        openDiff();
    }

    /// <summary>
    /// Applies the first preset on entry, so the settings always carry a difficulty even without a
    /// click.
    /// </summary>
    void openDiff()
    {
        setView(Views.DifficultyView);
        OnClickDiff1();
    }

    /// <summary>
    /// Each preset sets the name label, the spawn interval range and the zombie and player
    /// modifiers; from here to OnClickDiff4 the intervals shrink and no modifier decreases, e.g. 6
    /// to 8 here versus 2 to 5 in the fourth.
    /// </summary>
    public void OnClickDiff1()
    {
        currentSettings.DifficultyName = "дух";
        DiffLabel.text = currentSettings.DifficultyName;
        currentSettings.ZombieSpawnBottomInterval = 6f;
        currentSettings.ZombieSpawnTopInterval = 8;
        currentSettings.ZombieHPModificator = 0;
        currentSettings.ZombieDamageModificator = 0;
        currentSettings.ZombieSpeedModificator = 0;

        currentSettings.PlayerHPModificator = 0;
        currentSettings.PlayerDamageModificator = 0;



    }

    public void OnClickDiff2()
    {

        currentSettings.DifficultyName = "слон";
        DiffLabel.text = currentSettings.DifficultyName;
        currentSettings.ZombieSpawnBottomInterval = 5f;
        currentSettings.ZombieSpawnTopInterval = 7;
        currentSettings.ZombieHPModificator = 4;
        currentSettings.ZombieDamageModificator = 3;
        currentSettings.ZombieSpeedModificator = 0.18f;

        currentSettings.PlayerHPModificator = 30;
        currentSettings.PlayerDamageModificator = 6;
    }

    public void OnClickDiff3()
    {
        currentSettings.DifficultyName = "черпак";
        DiffLabel.text = currentSettings.DifficultyName;
        currentSettings.ZombieSpawnBottomInterval = 4;
        currentSettings.ZombieSpawnTopInterval = 6;
        currentSettings.ZombieHPModificator = 18;
        currentSettings.ZombieDamageModificator = 14;
        currentSettings.ZombieSpeedModificator = 0.18f;

        currentSettings.PlayerHPModificator = 130;
        currentSettings.PlayerDamageModificator = 29;
    }

    public void OnClickDiff4()
    {
        currentSettings.DifficultyName = "дед";
        DiffLabel.text = currentSettings.DifficultyName;
        currentSettings.ZombieSpawnBottomInterval = 2f;
        currentSettings.ZombieSpawnTopInterval = 5;
        currentSettings.ZombieHPModificator = 33;
        currentSettings.ZombieDamageModificator = 22;
        currentSettings.ZombieSpeedModificator = 0.18f;

        currentSettings.PlayerHPModificator = 200;
        currentSettings.PlayerDamageModificator = 30;
    }

    /// <summary>
    /// With MapUI shopBro set, a quote is shown before the scene loads; otherwise scene 2 loads
    /// right away. The FreeConstructor counter is decremented in both cases: stored 1 becomes 0,
    /// stored 0 becomes -1.
    /// </summary>
    public void OnClickStart()
    {
        if(MapUI.Instance.shopBro)
        {
           
            StartCoroutine(ShowGopBeforeMission());
            
        }
        else
        {
       
            PlayerPrefs.SetInt("LevelToLoad", 666);
            SceneManager.LoadScene(2);
        }

        int tmp = PlayerPrefs.GetInt("FreeConstructor", 0);
        tmp--;
        PlayerPrefs.SetInt("FreeConstructor", tmp);

    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so rand is 1 to 5 and every value has a
    /// case. Each quote has its own display time; after it the mission scene is loaded as in the
    /// direct path.
    /// </summary>
    IEnumerator ShowGopBeforeMission()
    {
        string textinbro = string.Empty;
        float loopTime = 0f;
        int rand = Random.Range(1, 6);

        switch (rand)
        {
            case 1:
                textinbro = "БРАТ ЗА БРАТА, ТАК ЗА ОСНОВУ ВЗЯТО.";
                loopTime = 2.73f;
                break;
            case 5:
                textinbro = "ЗА МАМУ И ДВОР СТРЕЛЯЮ В УПОР.";
                loopTime = 2.10f;
                break;
            case 2:
                textinbro = "ДА И ВСЕ РАВНО НА ТО,ЧТО НЕ БОГАТ...\nЗАТО ЕСТЬ ДУША,ЗАТО ЕСТЬ БРАТ.";
                loopTime = 5.95f;
                break;
            case 4:
                textinbro = "СПАСИБО МАТЕРИ С ОТЦОМ, ЧТО Я РОДИЛСЯ ПАЦАНОМ.";
                loopTime = 4.10f;
                break;
            case 3:
                textinbro = "ПУСТЬ ОНИ КАЙФУЮТ ЗА ДЕНЬГИ РОДИТЕЛЕЙ, А МЫ ПОДНИМЕМСЯ ЧУТЬ ПОЗЖЕ, ЗАТО САМИ.";
                loopTime = 5.78f;
                break;

        }
  
        MapUI.Instance.BroObj.SetActive(true);
        MapUI.Instance.BroText.text = textinbro;
        yield return new WaitForSeconds(loopTime);
        PlayerPrefs.SetInt("LevelToLoad", 666);
        SceneManager.LoadScene(2);
    }
}
