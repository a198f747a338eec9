/*
 * Builds the map scene's objects in code and wires them into MapUI and MapController. Build
 * creates MapUI first and passes its Windows object to one helper per window; most helpers return
 * the component the matching MapUI field expects. Shop fills its MapUI fields itself, and AboutUs
 * only creates its window. After the UI come two cities with their missions, the presenter, the
 * store manager, the audio and two decorative hero and zombie instances. HiddenTargets keys are an
 * object name and a method joined by one space, each naming the window that must be shown for
 * Commands to allow that tap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using B = Example.Build;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// The map scene ("MapScene", index 0) as its .unity file holds it: MapUI with its labels and
    /// windows, the cities over the missions, MapController with the presenter, the store, the
    /// sound effects and music, and a decorative zombie and hero.
    /// </summary>
    public static class MapScene
    {
        /// <summary>The scene's buttons that call into a hidden object, each with the shown window that carries it.</summary>
        public static readonly Dictionary<string, string> HiddenTargets = new Dictionary<string, string>
        {
            { "CityWindow OnClickUnlockCurrentMission", "MissionOpener" },
            { "LivesWindow OpenWindow", "LivesShop" },
            { "AboutUs OpenWindow", "Settings" },
        };

        /// <summary>
        /// The window helpers run in this order, which is also the order of the windows among the
        /// children of Windows.
        /// </summary>
        public static void Build()
        {
            MapUI ui = B.Obj("MapUI").AddComponent<MapUI>();
            GameObject root = ui.gameObject;
            // The gold, hard currency, lives and difficulty texts sit directly on the MapUI
            // object.
            ui.GoldLabel = B.Text(root, "GoldLabel");
            ui.HardLabel = B.Text(root, "HardLabel");
            ui.LivesLabel = B.Text(root, "LivesLabel");
            ui.DiffName = B.Text(root, "DiffName");
            ui.LoadingObj = B.Obj("LoadingObj", root);
            ui.LoadingLabel = B.Text(ui.LoadingObj, "LoadingLabel");
            ui.BroObj = B.Obj("BroObj", root, false);
            ui.BroText = B.Text(ui.BroObj, "BroText");
            ui.shopBro = true;
            // Watching an ad is set to reward 300 gold or 1 hard currency.
            ui.GoldADSReward = 300;
            ui.HardADSReward = 1;
            // Windows itself stays active, and each window under it is inactive on its own, so
            // showing one window means activating only that window.
            ui.Windows = B.Obj("Windows", root);
            ui.CityWindow = CityWindow(ui.Windows);
            // Shop returns nothing; it sets ui.Shop and ui.ShopWindow itself.
            Shop(ui);
            ui.EquipWindow = EquipWindow(ui.Windows);
            ui.SettingsWindow = Settings(ui.Windows);
            ui.BuyWindow = MoneyWindow(ui.Windows);
            ui.LivesWindow = LivesWindow(ui.Windows);
            ui.PromocodeWindow = Promocode(ui.Windows);
            AboutUs(ui.Windows);
            ui.ConstructorBuy = ConstructorBuy(ui.Windows);
            ui.Constructor_prefab = Constructor();

            MapController map = B.Obj("MapController").AddComponent<MapController>();
            // Each city gets three missions by number: City1 loads Missions/0, 1 and 2, and City2
            // loads 3, 4 and 5. The array holds the city objects, not their City components.
            map.CityMissions = new[] { City("City1", "Москва", 0, 1, 2), City("City2", "Ростов", 3, 4, 5) };
            map.VedushiyDelay = 5f;
            // The presenter object sits under MapController, and its vedushiy component keeps the
            // Text it speaks through. The delay of 5 is stored on the controller.
            map.Vedushiy = B.Obj("Vedushiy", map.gameObject);
            map.Vedushiy.AddComponent<vedushiy>().SpeechText = B.Text(map.Vedushiy, "SpeechText");

            B.Obj("IAPManager").AddComponent<IAPManager>();
            B.Audio();

            // These two instances only decorate the map, placed at x = -3 and x = 3. They load
            // through the same resource paths that Prefabs.Register fills.
            Object.Instantiate(Resources.Load<GameObject>("Prefabs/Zombie"), new Vector3(-3f, -1f, 0f), Quaternion.identity);
            Object.Instantiate(Resources.Load<GameObject>("Prefabs/Hero"), new Vector3(3f, -1f, 0f), Quaternion.identity);
        }

        /// <summary>A city on the map over its missions, with its inactive, active and completed flags.</summary>
        static GameObject City(string name, string cityName, params int[] missions)
        {
            // A city starts in its inactive look: InactiveGO is active, while ActiveGO and
            // CompletedGO are hidden.
            City city = B.Obj(name).AddComponent<City>();
            city.cityName = cityName;
            // A mission number n becomes the resource path "Missions/n". The order of the params
            // is the order of the missions array.
            city.missions = missions.Select(n => Resources.Load<MissionSettings>("Missions/" + n)).ToArray();
            city.InactiveGO = B.Obj(name + "Inactive", city.gameObject);
            city.ActiveGO = B.Obj(name + "Active", city.gameObject, false);
            city.CompletedGO = B.Obj(name + "Completed", city.gameObject, false);
            return city.gameObject;
        }

        /// <summary>The city window with its mission grid and item prefab, and the unlock window beside it.</summary>
        static MapCityWindow CityWindow(GameObject parent)
        {
            MapCityWindow window = B.Window(parent, "CityWindow").AddComponent<MapCityWindow>();
            window.CityName = B.Text(window.gameObject, "CityName");
            // The grid object is created with a RectTransform for the GridLayoutGroup, whose cells
            // are 200 by 260.
            window.MissionsGrid = new GameObject("MissionsGrid", typeof(RectTransform));
            window.MissionsGrid.transform.SetParent(window.transform, false);
            window.MissionsGrid.AddComponent<GridLayoutGroup>().cellSize = new Vector2(200f, 260f);
            window.UnselectedMissionShader = new Shader { name = "Grayscale" };

            // The mission item is a prefab kept out of the scene, which the window can copy per
            // mission. A fresh copy shows Locked and hides Done.
            GameObject item = B.Prefab("MissionItem");
            CityWindowMissionItem mission = item.AddComponent<CityWindowMissionItem>();
            mission.MissionState = Image(item, "Preview");
            mission.MissionClosedGO = B.Obj("Locked", item);
            mission.MissionCompletedGO = B.Obj("Done", item, false);
            window.MissionPrefab = item;

            // The unlock window is a sibling of the city window under Windows, not its child. That
            // is why HiddenTargets ties the city window's unlock button to MissionOpener being
            // shown.
            window.MissionOpenerWindow = B.Window(parent, "MissionOpener");
            window.MisionOpenerPreviewSprite = Image(window.MissionOpenerWindow, "MissionPreview");
            window.UnlockLabel = B.Text(window.MissionOpenerWindow, "UnlockLabel");
            return window;
        }

        /// <summary>The shop: the hero and weapon window (MapUI.ShopWindow), the boost and lives windows.</summary>
        static void Shop(MapUI ui)
        {
            // Shop is a plain active child. Its weapons, boosts and lives sub-windows are each
            // closed and opened on their own.
            ShopWindow shop = B.Child<ShopWindow>(ui.Windows, "Shop");
            GameObject weapons = B.Window(shop.gameObject, "WeaponsShop");
            ui.Shop = shop;
            // The same weapons window object is stored both as MapUI.ShopWindow and as
            // ShopWindow.WeaponsShop.
            ui.ShopWindow = shop.WeaponsShop = weapons;
            shop.PlayerPivot = B.Obj("PlayerPivot", weapons);
            shop.HeroNameLabel = B.Text(weapons, "HeroName");
            // The rank, speed and health fields receive labelled ProgressBar objects from Bar, not
            // plain texts.
            shop.HeroRangLabel = Bar(weapons, "HeroRang");
            shop.HeroSpeedLabel = Bar(weapons, "HeroSpeed");
            shop.HeroHealthLabel = Bar(weapons, "HeroHealth");
            shop.WeaponPriceLabel = B.Text(weapons, "WeaponPrice");
            shop.ButtonBuyWeapon = B.Obj("BuyWeapon", weapons);
            shop.ButtonEquipWapon = B.Obj("EquipWeapon", weapons, false);
            // Prices are indexed by gun - 13: gun 13 is free, 14 costs 1500 gold, 15 costs 3000
            // gold, and 16 costs 20 in hard currency, the only weapon priced that way.
            int[] prices = { 0, 1500, 3000, 20 };
            for (int gun = 13; gun <= 16; gun++)
            {
                ShopWeaponItem item = B.Child<ShopWeaponItem>(weapons, "WeaponItem" + gun);
                item.CurrentWeapon = Resources.Load<RangeWeapon>("Guns/" + gun);
                item.Price = prices[gun - 13];
                item.Currency = gun == 16 ? PlayerCurrency.Hard : PlayerCurrency.Gold;
            }

            shop.BoostsShop = B.Window(shop.gameObject, "BoostsShop");
            // The currency follows from the cost, with anything under 10 meaning hard. So boosts
            // 2, 4 and 7 cost 2, 3 and 3 hard, and the rest cost gold; BoostNumber is the array
            // index.
            int[] costs = { 100, 200, 2, 150, 3, 250, 150, 3 };
            for (int id = 0; id < costs.Length; id++)
            {
                ShopBoostItem item = B.Child<ShopBoostItem>(shop.BoostsShop, "BoostItem" + id);
                item.BoostNumber = id;
                item.Cost = costs[id];
                item.Currency = costs[id] < 10 ? PlayerCurrency.Hard : PlayerCurrency.Gold;
                item.BoostCountLabel = B.Text(item.gameObject, "BoostCount" + id);
                item.textOnButtonBuy = B.Text(item.gameObject, "BoostPrice" + id);
            }

            shop.LivesShop = B.Window(shop.gameObject, "LivesShop");
            // Each row is the hard cost, then the lives given: 1 buys 1, 4 buys 5, 7 buys 10.
            // Items are numbered from 1.
            int[,] lives = { { 1, 1 }, { 4, 5 }, { 7, 10 } };
            for (int i = 0; i < lives.GetLength(0); i++)
            {
                BuyLiveshopItem item = B.Child<BuyLiveshopItem>(shop.LivesShop, "LivesItem" + (i + 1));
                item.HardCost = lives[i, 0];
                item.LivesAmount = lives[i, 1];
                item.Label = B.Text(item.gameObject, "LivesPrice" + (i + 1));
            }
            // The free item grants 500 gold and 1 hard currency.
            ShopFreeItem free = B.Child<ShopFreeItem>(shop.LivesShop, "FreeItem");
            free.GoldReward = 500;
            free.HardReward = 1;
        }

        static EquipWindow EquipWindow(GameObject parent)
        {
            EquipWindow window = B.Window(parent, "EquipWindow").AddComponent<EquipWindow>();
            window.Obj1 = Image(window.gameObject, "Slot1");
            window.Obj2 = Image(window.gameObject, "Slot2");
            window.Obj3 = Image(window.gameObject, "Slot3");
            window.PlusSignSprite = B.Sprite("Plus");
            window.BoostSprites = BoostSprites();
            return window;
        }

        static SettingsWindo Settings(GameObject parent)
        {
            SettingsWindo window = B.Window(parent, "Settings").AddComponent<SettingsWindo>();
            window.SoundSprite = Image(window.gameObject, "SoundIcon");
            window.SoundOn = B.Sprite("SoundOn");
            window.SoundOff = B.Sprite("SoundOff");
            return window;
        }

        /// <summary>The money window: hard currency through the store, gold for hard currency.</summary>
        static AddMoneyWindow MoneyWindow(GameObject parent)
        {
            // This window carries both currency tabs. Its fields named after weapons hold the hard
            // currency tab, and those named after boosts hold the gold tab.
            AddMoneyWindow window = B.Window(parent, "MoneyWindow").AddComponent<AddMoneyWindow>();
            GameObject go = window.gameObject;
            window.ShopBaseSprite = Sprite2D(go, "MoneyBase", 1000, 600);
            window.WeaponShopSprite = Sprite2D(go, "HardTab");
            window.BoostsShopSprite = Sprite2D(go, "GoldTab");
            window.ButtonBuyWeapon = B.Obj("MoneyBuy", go);
            window.ButtonEquipWapon = B.Obj("MoneyEquip", go);
            // The hard currency tab starts open, and the gold tab below starts hidden.
            window.WeaponsShop = Tab(go, "HardShop", true, out window.WeaponsUIPanel, out window.WeaponsGrid, out window.WeaponShopPanelPositionGO);
            int[] hard = { 100, 200, 500, 1000, 2000 };
            // Hard packs get IDs 1 to 5 in array order, price 0, and the text "+amount $": 500
            // becomes ID 3 with "+500 $".
            window.WeaponSprites = hard.Select((amount, i) => Currency(window.WeaponsGrid, "HardItem" + (i + 1), amount, i + 1, 0, "+" + amount + " $")).ToArray();
            window.FreeShop = Tab(go, "GoldShop", false, out window.BoostsUIPanel, out window.BoostsGrid, out window.BoostsShopPanelPositionGO);
            // Each row is a gold amount, then its price in hard currency: 1000 gold costs 5. Every
            // gold pack gets ID 0.
            int[,] gold = { { 1000, 5 }, { 5000, 20 }, { 12000, 40 } };
            window.BoostSprites = Enumerable.Range(0, gold.GetLength(0))
                .Select(i => Currency(window.BoostsGrid, "GoldItem" + (i + 1), gold[i, 0], 0, gold[i, 1], "+" + gold[i, 0] + " р за " + gold[i, 1] + " $")).ToArray();
            return window;
        }

        /// <summary>
        /// The returned UI2DSprite is added to the item's own object, so the window's sprite arrays
        /// point at the same objects as its shop items.
        /// </summary>
        static UI2DSprite Currency(UIGrid grid, string name, int amount, int id, int price, string text)
        {
            BuyCurrencyShopItem item = B.Child<BuyCurrencyShopItem>(grid.gameObject, name);
            item.CurrencyAmount = amount;
            item.ID = id;
            item.price = price;
            B.Text(item.gameObject, name + "Text", text);
            return item.gameObject.AddComponent<UI2DSprite>();
        }

        /// <summary>The lives window (AddLivesWindow): two tabs of cells anchored under MapUI.</summary>
        static GameObject LivesWindow(GameObject parent)
        {
            // Uses the same tab layout as the money window, filled only with pictures: one per gun
            // from 13 to 16 and one per BoostType name.
            AddLivesWindow window = B.Window(parent, "LivesWindow").AddComponent<AddLivesWindow>();
            GameObject go = window.gameObject;
            window.ShopBaseSprite = Sprite2D(go, "LivesBase", 1000, 600);
            window.WeaponShopSprite = Sprite2D(go, "LivesWeaponsTab");
            window.BoostsShopSprite = Sprite2D(go, "LivesBoostsTab");
            window.ButtonBuyWeapon = B.Obj("LivesBuy", go);
            window.ButtonEquipWapon = B.Obj("LivesEquip", go);
            window.WeaponsShop = Tab(go, "LivesWeapons", true, out window.WeaponsUIPanel, out window.WeaponsGrid, out window.WeaponShopPanelPositionGO);
            window.WeaponSprites = Enumerable.Range(13, 4).Select(n => Sprite2D(window.WeaponsGrid.gameObject, "LivesWeapon" + n)).ToArray();
            window.BoostsShop = Tab(go, "LivesBoosts", false, out window.BoostsUIPanel, out window.BoostsGrid, out window.BoostsShopPanelPositionGO);
            window.BoostSprites = Enum.GetNames(typeof(BoostType)).Select(n => Sprite2D(window.BoostsGrid.gameObject, "LivesBoost" + n)).ToArray();
            // Returns the object rather than the component; that object is what ui.LivesWindow
            // receives.
            return go;
        }

        /// <summary>A tab of a store window: its clipped panel holding a grid, and where the panel sits.</summary>
        static GameObject Tab(GameObject window, string name, bool open, out UIPanel panel, out UIGrid grid, out GameObject position)
        {
            // The hierarchy is tab > Panel > Grid, with the position marker beside the panel, 40
            // units below the tab's origin. open decides whether the tab starts shown.
            GameObject tab = B.Obj(name, window, open);
            panel = B.Child<UIPanel>(tab, name + "Panel");
            grid = B.Child<UIGrid>(panel.gameObject, name + "Grid");
            position = B.Obj(name + "Position", tab);
            position.transform.localPosition = new Vector3(0f, -40f, 0f);
            return tab;
        }

        static PromocodeWindow Promocode(GameObject parent)
        {
            PromocodeWindow window = B.Window(parent, "Promocode").AddComponent<PromocodeWindow>();
            // The entry state shows first. The result state starts hidden and holds both the
            // success and failure texts.
            window.EnterStateGO = B.Obj("EnterState", window.gameObject);
            window.EnterInputLabel = B.Text(window.EnterStateGO, "PromocodeInput");
            window.ResultStateGO = B.Obj("ResultState", window.gameObject, false);
            window.SuccessGO = B.Text(window.ResultStateGO, "Success", "Промокод принят!").gameObject;
            window.FailGO = B.Text(window.ResultStateGO, "Fail", "Неверный промокод").gameObject;
            return window;
        }

        static void AboutUs(GameObject parent)
        {
            AboutUsWindow window = B.Window(parent, "AboutUs").AddComponent<AboutUsWindow>();
            window.BaseSprite = Sprite2D(window.gameObject, "AboutUsBase", 1000, 600);
            window.AboutUsPanel = B.Child<UIPanel>(window.gameObject, "AboutUsPanel");
            // The panel gets a UIScrollView, and the info sprite is created inside that panel.
            window.AboutUsPanel.gameObject.AddComponent<UIScrollView>();
            window.BaseInfoSprite = Sprite2D(window.AboutUsPanel.gameObject, "AboutUsInfo");
        }

        static ConstructorBuyWindow ConstructorBuy(GameObject parent)
        {
            ConstructorBuyWindow window = B.Window(parent, "ConstructorBuy").AddComponent<ConstructorBuyWindow>();
            // These are the price texts for day, week and month access.
            window.constuctorDay = B.Text(window.gameObject, "ConstructorDay", "1 день: 10 $");
            window.constuctorWeek = B.Text(window.gameObject, "ConstructorWeek", "7 дней: 60 $");
            window.constuctorMonth = B.Text(window.gameObject, "ConstructorMonth", "30 дней: 250 $");
            return window;
        }

        /// <summary>The mission builder's prefab (MapUI.Constructor_prefab): six views with their items.</summary>
        static GameObject Constructor()
        {
            // Built as a prefab rather than a scene window, but closed the way Build.Window closes
            // windows: inactive, with WindowsAnimation.
            GameObject go = B.Prefab("Constructor");
            go.SetActive(false);
            go.AddComponent<WindowsAnimation>();
            ConstructorWindow window = go.AddComponent<ConstructorWindow>();

            // There are six views under one root, and only the hero view starts active.
            GameObject view = window.HeroView = B.Obj("HeroView", go);
            window.HeroNameLabel = B.Text(view, "ConstructorHeroName");
            window.HeroRangLabel = Bar(view, "ConstructorRang");
            window.HeroSpeedLabel = Bar(view, "ConstructorSpeed");
            window.HeroHealthLabel = Bar(view, "ConstructorHealth");
            window.HeroPivot = B.Obj("HeroPivot", view);
            foreach (string hero in new[] { "Hero", "Heroine" })
            {
                ConstructorWindowHeroItem item = B.Child<ConstructorWindowHeroItem>(view, "Constructor" + hero);
                // Each hero item loads Prefabs/Hero or Prefabs/Heroine, paths that
                // Prefabs.Register fills.
                item.HeroObject = Resources.Load<GameObject>("Prefabs/" + hero);
                item.Name = hero;
                item.CurrentSelectionItem = Sprite2D(item.gameObject, "Constructor" + hero + "Selection").gameObject;
                item.HeroSprite = Image(item.gameObject, "Constructor" + hero + "Sprite");
            }

            view = window.WeaponsView = B.Obj("WeaponsView", go, false);
            window.HeroWeaponPivot = B.Obj("HeroWeaponPivot", view);
            window.WeaponSlot1 = Image(view, "WeaponSlot1");
            window.WeaponSlot2 = Image(view, "WeaponSlot2");
            window.WeaponSlot3 = Image(view, "WeaponSlot3");
            window.EmptySlotImage = B.Sprite("EmptySlot");
            for (int gun = 13; gun <= 16; gun++)
                B.Child<ConstructorWindowWeaponItem>(view, "ConstructorWeapon" + gun).WeaponHere = Resources.Load<RangeWeapon>("Guns/" + gun);

            view = window.LocationView = B.Obj("LocationView", go, false);
            window.LocationNameLabel = B.Text(view, "LocationName");
            window.LocationBigSprite = Image(view, "LocationBig");
            Location(view, "Street", "Улица");
            Location(view, "Park", "Парк");

            view = window.ZomiesView = B.Obj("ZombiesView", go, false);
            for (int i = 1; i <= 10; i++)
                typeof(ConstructorWindow).GetField("ZombieName_" + i).SetValue(window, B.Text(view, "ZombieName" + i));
            Zombie(view, "Zombie", "Зомби");
            Zombie(view, "Zombie2", "Быстрый зомби");
            Zombie(view, "Tank", "Танк");
            Zombie(view, "Mini", "Мелкий");
            // Only the boss item is flagged, through the item that Zombie returns.
            Zombie(view, "Boss", "Босс").IsBoss = true;

            view = window.BoostView = B.Obj("BoostView", go, false);
            window.Boost_1 = Image(view, "BoostSlot1");
            window.Boost_2 = Image(view, "BoostSlot2");
            window.Boost_3 = Image(view, "BoostSlot3");
            window.BoostNoneSprite = B.Sprite("BoostNone");
            Sprite[] sprites = BoostSprites();
            foreach (BoostType type in Enum.GetValues(typeof(BoostType)))
            {
                ConstructorWindowBoostItem item = B.Child<ConstructorWindowBoostItem>(view, "ConstructorBoost" + type);
                item.type = type;
                // sprites[(int)type] lines up only while BoostType's values run 0, 1, 2 and so on,
                // matching the name order BoostSprites uses.
                item.sprite = sprites[(int)type];
            }

            window.DifficultyView = B.Obj("DifficultyView", go, false);
            window.DiffLabel = B.Text(window.DifficultyView, "ConstructorDiff");
            // The hard item sits directly under the prefab root, outside every view, and carries
            // 10.
            B.Child<ConstructorWindowHardItem>(go, "ConstructorHardItem").Hard = 10;
            return go;
        }

        static void Location(GameObject view, string location, string name)
        {
            // The item is named Location plus the key. It loads Prefabs/Locations/key and uses key
            // plus "Big" for the large picture; name is the text shown.
            ConstructorWindowLocationItem item = B.Child<ConstructorWindowLocationItem>(view, "Location" + location);
            item.CurrentLocation = Resources.Load<GameObject>("Prefabs/Locations/" + location);
            item.Name = name;
            item.LocationSprite = item.gameObject.AddComponent<UI2DSprite>();
            item.LocationBIGSprite = B.Sprite(location + "Big");
        }

        static ConstructorWindowZombieItem Zombie(GameObject view, string zombie, string name)
        {
            ConstructorWindowZombieItem item = B.Child<ConstructorWindowZombieItem>(view, "Constructor" + zombie);
            item.Zombie = Resources.Load<GameObject>("Prefabs/" + zombie);
            item.ZombieName = name;
            item.ZombieSprite = item.gameObject.AddComponent<UI2DSprite>();
            return item;
        }

        /// <summary>A labelled bar (the hero's level, speed or health): "NameText" and "NameBar".</summary>
        static GameObject Bar(GameObject parent, string name)
        {
            // Creates a ProgressBar whose Label is the "NameText" child and whose Bar is the
            // "NameBar" image, and returns its object.
            ProgressBar bar = B.Child<ProgressBar>(parent, name);
            bar.Label = B.Text(bar.gameObject, name + "Text");
            bar.Bar = Image(bar.gameObject, name + "Bar");
            return bar.gameObject;
        }

        static Image Image(GameObject parent, string name)
        {
            return B.Child<Image>(parent, name);
        }

        /// <summary>
        /// Defaults to 100 by 100; the window bases pass 1000 by 600.
        /// </summary>
        static UI2DSprite Sprite2D(GameObject parent, string name, int width = 100, int height = 100)
        {
            UI2DSprite sprite = B.Child<UI2DSprite>(parent, name);
            sprite.width = width;
            sprite.height = height;
            return sprite;
        }

        /// <summary>One picture per BoostType, indexed by its id.</summary>
        static Sprite[] BoostSprites()
        {
            // Enum.GetNames orders names by their values, so index i holds the sprite for value i
            // when the values start at zero without gaps.
            return Enum.GetNames(typeof(BoostType)).Select(n => B.Sprite("Boost" + n)).ToArray();
        }
    }
}
