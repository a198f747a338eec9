/*
 * Plays the map scene's windows through typed taps and checks labels, visible objects and saved
 * player data after each step. Get, Items and Labels are lookups shared by the tests. Every test
 * starts from a freshly loaded map with the starter data M1 records: 5000 gold and 5 hard, which
 * most of the later price arithmetic starts from. The P3 and P4 tests call window methods directly
 * rather than through taps, and mix in taps only for the equip window.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
    /// <summary>The map scene's jobs (M1–M20, P3, P4), each played through the scene as example/ builds it.</summary>
    public class MapTests : GameTest
    {
        /// <summary>
        /// Host.Find can return null (Active checks for it), and calling GetComponent on that
        /// throws here rather than returning null.
        /// </summary>
        internal static T Get<T>(string name) where T : class
        {
            return Host.Find(name).GetComponent<T>();
        }

        /// <summary>The city window's mission items, in grid order.</summary>
        static CityWindowMissionItem[] Items()
        {
            // Items come in HierarchyOrder order. A tap on "MissionItem(Clone)#n" counts from 1,
            // so "#3" is items[2].
            return Host.HierarchyOrder().Where(o => o.name == "MissionItem(Clone)")
                .Select(o => o.GetComponent<CityWindowMissionItem>()).ToArray();
        }

        /// <summary>
        /// Both currency labels are compared as strings, the gold label first.
        /// </summary>
        static void Labels(string gold, string hard)
        {
            Assert.Equal(gold, Screen("GoldLabel"));
            Assert.Equal(hard, Screen("HardLabel"));
        }

        [Fact]
        public void M1_FirstLaunchShowsLoadingThenStarterDataAndKeepsItOnTheNextLaunch()
        {
            StartMap();
            // One dot is added per half second. The loading object is still up at 2.2 s and gone
            // by 2.5 s.
            Assert.Equal("Загрузка.", Screen("LoadingLabel"));
            Do("wait 0.5");
            Assert.Equal("Загрузка..", Screen("LoadingLabel"));
            Do("wait 1.7");
            Assert.True(Active("LoadingObj"));
            Do("wait 0.3");
            Assert.False(Active("LoadingObj"));

            // Starter data: 5000 gold, 5 hard, gun 13 in slot 0 and FreeConstructor 2.
            Assert.Equal(5000, PlayerDataHandler.GetPlayerCurrentGold);
            Assert.Equal(5, PlayerDataHandler.GetPlayerCurrentHard);
            Assert.True(PlayerDataHandler.IsPlayerHaveThisGun(13));
            Assert.Equal(13, PlayerDataHandler.GetPlayerActiveGun(0));
            Assert.Equal(3, PlayerDataHandler.PlayerActiveBoostsAmount);
            // Three boost slots hold ids 1, 3 and 5. Boost ids 0 to 3 have counts 2, 1, 1 and 1.
            Assert.Equal(new[] { 1, 3, 5 }, Enumerable.Range(0, 3).Select(PlayerDataHandler.GetPlayerActiveBoost));
            Assert.Equal(new[] { 2, 1, 1, 1 }, Enumerable.Range(0, 4).Select(PlayerDataHandler.GetPlayerBoostCount));
            Assert.Equal(2, PlayerPrefs.GetInt("FreeConstructor"));
            Labels("5000", "5");
            Assert.Equal("5", Screen("LivesLabel"));
            Assert.Equal("Сложность: 1", Screen("DiffName"));
            AudioSource music = Get<AudioSource>("LevelAudio");
            Assert.True(music.isPlaying && music.loop);
            Assert.Equal("MainTheme", music.clip.name);
            Assert.True(Advertisement.isInitialized);

            // A second map start keeps the spent 1000 (4000 left) and the difficulty of 3 instead
            // of restoring starter data.
            PlayerDataHandler.SpendSomeGold(1000);
            PlayerDataHandler.LastDifficulty = 3;
            StartMap();
            Labels("4000", "5");
            Assert.Equal("Сложность: 3", Screen("DiffName"));
            NoErrors();
        }

        [Fact]
        public void M2_CityFlagsFollowTheirMissionsStates()
        {
            StartMap();
            Assert.True(Active("City1Active"));
            Assert.False(Active("City1Inactive"));
            Assert.True(Active("City2Inactive"));
            Assert.False(Active("City2Active"));
            // Each OnClickAds adds 1 hard (M13), so three taps take 5 to 8. Unlocking costs 3
            // (M6), which opens mission 3, the first mission of city 2, and lights its flag.
            Do("tap MapUI OnClickAds", "tap MapUI OnClickAds", "tap MapUI OnClickAds",
                "tap City2 OnCityClicked", "tap CityWindow OnClickPlayGame", "tap CityWindow OnClickUnlockCurrentMission");
            Assert.Equal("Opened", PlayerPrefs.GetString("3_mission"));
            Assert.True(Active("City2Active"));
            Assert.False(Active("City2Inactive"));

            // City 1's three missions (M4) all completed switch its flag to Completed, while city
            // 2 stays active.
            foreach (string mission in new[] { "0", "1", "2" })
                PlayerPrefs.SetString(mission + "_mission", "Completed");
            StartMap();
            Assert.True(Active("City1Completed"));
            Assert.False(Active("City1Active"));
            Assert.True(Active("City2Active"));
            Assert.False(Active("City2Inactive"));
            NoErrors();
        }

        [Fact]
        public void M3_PresenterNamesACityWithAnOpenedMission()
        {
            StartMap();
            Do("wait 4.5");
            Assert.Equal(string.Empty, Screen("SpeechText"));
            Do("wait 1");
            Assert.Equal("Братан, в городе Москва нужна помощь!", Screen("SpeechText"));
            NoErrors();
        }

        [Fact]
        public void M4_CityWindowListsMissionsAndSelectsTheLatestOpened()
        {
            StartMap();
            PlayerPrefs.SetString("0_mission", "Completed");
            PlayerPrefs.SetString("1_mission", "Opened");
            Do("tap City1 OnCityClicked");
            Assert.True(Active("CityWindow"));
            Assert.Equal("Москва", Screen("CityName"));
            CityWindowMissionItem[] items = Items();
            Assert.Equal(3, items.Length);
            // Mission 0 is completed, 1 is opened and 2 is closed. Only the closed one shows its
            // closed marker.
            Assert.True(items[0].MissionCompletedGO.activeSelf);
            Assert.False(items[0].MissionClosedGO.activeSelf);
            Assert.False(items[1].MissionClosedGO.activeSelf);
            Assert.True(items[2].MissionClosedGO.activeSelf);
            // The selected item has a red channel of 1 and the others 0.5. With no choice made,
            // the latest opened mission (index 1) is selected.
            Assert.Equal(new[] { 0.5f, 1f, 0.5f }, items.Select(i => i.MissionState.color.r));
            Assert.Equal(600f, Host.Find("MissionsGrid").GetComponent<RectTransform>().sizeDelta.x);

            // Selecting a closed mission still moves the highlight, here to items[2].
            Do("tap MissionItem(Clone)#3 OnClickMission");
            Assert.Equal(new[] { 0.5f, 0.5f, 1f }, items.Select(i => i.MissionState.color.r));
            NoErrors();
        }

        [Fact]
        public void M5_PlayOpensUnlockOrLivesShopOrLoadsTheBattle()
        {
            StartMap();
            // With no lives left, choosing the closed mission 1 opens the unlocker. Choosing the
            // opened mission 0 opens the lives shop instead, and no battle loads.
            PlayerPrefs.SetInt("PlayerLives", 0);
            Do("tap City1 OnCityClicked", "tap MissionItem(Clone)#2 OnClickMission", "tap CityWindow OnClickPlayGame");
            Assert.True(Active("MissionOpener"));
            Assert.False(Active("CityWindow"));
            Assert.Equal("разблокировать: 3$", Screen("UnlockLabel"));

            Do("tap City1 OnCityClicked", "tap CityWindow OnClickPlayGame");
            Assert.True(Active("LivesShop"));
            Assert.False(Active("CityWindow"));
            Assert.Equal("MapScene", Host.SceneName);

            PlayerPrefs.SetInt("PlayerLives", 1);
            // As winning missions 0 and 1 leaves them: a completed mission plays again.
            PlayerPrefs.SetString("0_mission", "Completed");
            PlayerPrefs.SetString("1_mission", "Completed");
            // With one life and both missions completed, "#2" starts mission 1 after six seconds,
            // and the hard stays at 5, so nothing is charged for a completed mission.
            Do("tap City1 OnCityClicked", "tap MissionItem(Clone)#2 OnClickMission", "tap CityWindow OnClickPlayGame", "wait 6");
            Assert.Equal("BattleScene", Host.SceneName);
            Assert.Equal(1, PlayerPrefs.GetInt("LevelToLoad", -1));
            Assert.Equal(5, PlayerDataHandler.GetPlayerCurrentHard);
            NoErrors();
        }

        [Fact]
        public void M5_PlayWithShopBroShowsAQuoteBeforeTheBattle()
        {
            StartMap();
            PlayerPrefs.SetString("1_mission", "Opened");
            // With no item tapped, Play takes the latest opened mission, 1. A quote shows, and the
            // battle loads six seconds later.
            Do("tap City1 OnCityClicked", "tap CityWindow OnClickPlayGame");
            Assert.True(Active("BroObj"));
            Assert.NotEmpty(Screen("BroText"));
            Assert.Equal("MapScene", Host.SceneName);
            Do("wait 6");
            Assert.Equal("BattleScene", Host.SceneName);
            Assert.Equal(1, PlayerPrefs.GetInt("LevelToLoad", -1));
            NoErrors();
        }

        [Fact]
        public void M6_UnlockSpendsHardAndOpensTheMissionOrChangesNothingWhenShort()
        {
            StartMap();
            Do("tap City1 OnCityClicked", "tap MissionItem(Clone)#2 OnClickMission", "tap CityWindow OnClickPlayGame",
                "tap CityWindow OnClickUnlockCurrentMission");
            // The unlock takes 5 hard to 2, so it costs 3. The mission is saved Opened and the
            // view returns to the city window with item 1's closed marker hidden.
            Assert.Equal(2, PlayerDataHandler.GetPlayerCurrentHard);
            Assert.Equal("2", Screen("HardLabel"));
            Assert.Equal("Opened", PlayerPrefs.GetString("1_mission"));
            Assert.False(Active("MissionOpener"));
            Assert.True(Active("CityWindow"));
            CityWindowMissionItem[] items = Items();
            Assert.Equal(3, items.Length);
            Assert.False(items[1].MissionClosedGO.activeSelf);

            // With 2 hard, below the 3 the unlock costs, mission 2 stays unsaved and the unlocker
            // stays open.
            Do("tap MissionItem(Clone)#3 OnClickMission", "tap CityWindow OnClickPlayGame", "tap CityWindow OnClickUnlockCurrentMission");
            Assert.Equal(2, PlayerDataHandler.GetPlayerCurrentHard);
            Assert.Equal(string.Empty, PlayerPrefs.GetString("2_mission"));
            Assert.True(Active("MissionOpener"));
            NoErrors();
        }

        [Fact]
        public void M7_ShopShowsTheHeroAndBuysWeaponsForTheirCurrency()
        {
            StartMap();
            Do("tap City1 OnCityClicked", "tap CityWindow OnClickEquip");
            Assert.True(Active("WeaponsShop"));
            GameObject hero = Host.Find("PlayerPivot").transform.GetChild(0).gameObject;
            Assert.Equal("Hero(Clone)", hero.name);
            Assert.Equal(Resources.Load<GameObject>("Prefabs/Hero").GetComponent<PlayerCharacter>().FunName, Screen("HeroName"));
            Assert.Equal("Уровень:   1", Screen("HeroRangText"));
            Assert.StartsWith("Скорость:", Screen("HeroSpeedText"));
            Assert.Equal(1.02f / 1.4f, Get<UnityEngine.UI.Image>("HeroHealthBar").fillAmount, 2);

            // Gun 14 costs 1500 gold. Selecting it already shows its sprite in the shop hero's
            // hand, before any purchase.
            Do("tap WeaponItem14 OnClickItem");
            Assert.Equal("Цена: 1500 $", Screen("WeaponPrice"));
            Assert.True(Active("BuyWeapon"));
            Assert.False(Active("EquipWeapon"));
            Assert.Same(Resources.Load<RangeWeapon>("Guns/14").GameSprite, hero.GetComponent<PlayerCharacter>().RangeWeaponSpriteTwoHans.sprite);
            // 1499 is one short and buys nothing. At 5000 the purchase leaves 3500, and the buy
            // button gives way to the equip button.
            PlayerPrefs.SetInt("PlayerGold", 1499);
            Do("tap Shop OnClickBuyWeapon");
            Assert.Equal(1499, PlayerDataHandler.GetPlayerCurrentGold);
            Assert.False(PlayerDataHandler.IsPlayerHaveThisGun(14));
            PlayerPrefs.SetInt("PlayerGold", 5000);
            Do("tap Shop OnClickBuyWeapon");
            Assert.Equal(3500, PlayerDataHandler.GetPlayerCurrentGold);
            Assert.True(PlayerDataHandler.IsPlayerHaveThisGun(14));
            Assert.True(Active("EquipWeapon"));
            Assert.False(Active("BuyWeapon"));

            // Gun 16 is priced in hard. With 5 hard the purchase is refused, nothing is spent and
            // the buy button remains.
            Do("tap WeaponItem16 OnClickItem", "tap Shop OnClickBuyWeapon");
            Assert.Equal(5, PlayerDataHandler.GetPlayerCurrentHard);
            Assert.False(PlayerDataHandler.IsPlayerHaveThisGun(16));
            Assert.True(Active("BuyWeapon"));

            Do("tap Shop Exit");
            Assert.False(Active("WeaponsShop"));
            Assert.True(Active("CityWindow"));
            // Exiting the shop returns to the city window and leaves BackToCityWindow false.
            Assert.False(Get<ShopWindow>("Shop").BackToCityWindow);
            NoErrors();
        }

        [Fact]
        public void M8_EquipPutsWeaponsAndBoostsIntoSlotsThatTheNextBattleUses()
        {
            StartMap();
            PlayerDataHandler.BuyGun(14);
            // Gun 14 is granted directly through BuyGun, so the shop offers equip rather than buy.
            Do("tap City1 OnCityClicked", "tap CityWindow OnClickEquip", "tap WeaponItem14 OnClickItem", "tap Shop OnClickEquipWeapon");
            Assert.True(Active("EquipWindow"));
            Assert.False(Active("WeaponsShop"));
            EquipWindow equip = Get<EquipWindow>("EquipWindow");
            // Slot 1 shows gun 13's sprite and the empty slot 2 shows the plus sign.
            // OnClickChange2 then writes to gun slot index 1.
            Assert.Same(Resources.Load<RangeWeapon>("Guns/13").GunSprite, equip.Obj1.sprite);
            Assert.Same(equip.PlusSignSprite, equip.Obj2.sprite);
            Do("tap EquipWindow OnClickChange2");
            Assert.Equal(14, PlayerDataHandler.GetPlayerActiveGun(1));
            Assert.False(Active("EquipWindow"));
            Assert.True(Active("WeaponsShop"));

            Do("tap Shop OpenBoostShop", "tap BoostItem4 OnClickEquip");
            Assert.True(Active("EquipWindow"));
            Assert.False(Active("BoostsShop"));
            // BoostSprites is indexed by boost id: Obj1 shows entry 1 for the starter boost 1 in
            // slot 0.
            Assert.Same(equip.BoostSprites[1], equip.Obj1.sprite);
            Do("tap EquipWindow OnClickChange3");
            // OnClickChange3 writes boost slot index 2 and redraws Obj3 with entry 4.
            Assert.Equal((int)BoostType.Damage, PlayerDataHandler.GetPlayerActiveBoost(2));
            Assert.Same(equip.BoostSprites[4], equip.Obj3.sprite);
            Assert.True(Active("BoostsShop"));

            PlayerPrefs.SetString("1_mission", "Opened");
            Do("tap City1 OnCityClicked", "tap CityWindow OnClickPlayGame", "wait 6");
            Assert.Equal("BattleScene", Host.SceneName);
            // The next battle loads the two equipped guns, the second with gun 14's sprite, and
            // the third boost button shows "hitB".
            RangeWeapon[] guns = BattleController.Instance.Player.PlayerWeapons;
            Assert.Equal(2, guns.Length);
            Assert.Same(Resources.Load<RangeWeapon>("Guns/14").GunSprite, guns[1].GunSprite);
            Assert.Equal("hitB", MainUI.Instance.Boosts[2].spriteName);
            NoErrors();
        }

        [Fact]
        public void M9_BoostShopShowsCountsAndPricesAndBuysWithGoldOrHard()
        {
            StartMap();
            Do("tap Shop OpenBoostShop");
            Assert.Equal("2", Screen("BoostCount0"));
            // Boost 0 is priced in gold (100) and boost 2 in hard (2).
            Assert.Equal("100 р", Screen("BoostPrice0"));
            Assert.Equal("2 $", Screen("BoostPrice2"));
            Do("tap BoostItem0 OnClickBuy");
            Assert.Equal("3", Screen("BoostCount0"));
            Labels("4900", "5");
            // 5 hard minus 2 for boost 2 leaves 3, and one boost 7 takes the balance to 0, so
            // boost 7 costs 3 and the second tap on it buys nothing.
            Do("tap BoostItem2 OnClickBuy", "tap BoostItem7 OnClickBuy", "tap BoostItem7 OnClickBuy");
            Assert.Equal("2", Screen("BoostCount2"));
            Assert.Equal("1", Screen("BoostCount7"));
            Assert.Equal(1, PlayerDataHandler.GetPlayerBoostCount(7));
            Labels("4900", "0");
            NoErrors();
        }

        [Fact]
        public void M10_LivesShopSellsLivesForHard()
        {
            StartMap();
            Do("tap MapUI OpenLivesWindow");
            Assert.True(Active("LivesShop"));
            Assert.Equal("4$", Screen("LivesPrice2"));
            // Lives item 2 costs 4 hard: 5 becomes 1, and lives go from 5 to 10.
            Do("tap LivesItem2 OnClickBuyCurrency");
            Assert.Equal("10", Screen("LivesLabel"));
            Labels("5000", "1");
            // With 1 hard left, the second purchase is refused and lives stay at 10.
            Do("tap LivesItem2 OnClickBuyCurrency");
            Assert.Equal(10, PlayerDataHandler.GetCurrentHealthAmount());
            NoErrors();
        }

        [Fact]
        public void M11_MoneyWindowSellsHardOnlyThroughTheStoreAndGoldForHard()
        {
            StartMap();
            Do("tap MapUI OpenMonewWindow");
            Assert.True(Active("HardShop"));
            Assert.False(Active("GoldShop"));
            // The GameTest constructor sets PaidForTests false, so the store purchase adds no
            // hard.
            Do("tap HardItem1 OnClickBuyCurrency");
            Assert.Equal(5, PlayerDataHandler.GetPlayerCurrentHard);

            Do("tap MoneyWindow OpenBoosts");
            Assert.True(Active("GoldShop"));
            Assert.False(Active("HardShop"));
            // GoldItem1 trades the 5 hard for 1000 gold, giving 6000. The second tap with 0 hard
            // changes nothing.
            Do("tap GoldItem1 OnClickBuyCurrencyGold");
            Labels("6000", "0");
            Do("tap GoldItem1 OnClickBuyCurrencyGold");
            Labels("6000", "0");

            Do("tap MoneyWindow OpenWeapons");
            Assert.True(Active("HardShop"));
            Assert.Equal(220f, Get<UIGrid>("HardShopGrid").cellWidth);
            Do("tap MoneyWindow CloseBuyMoneyWindow");
            Assert.False(Active("MoneyWindow"));
            NoErrors();
        }

        [Fact]
        public void M12_LivesWindowAnchorsSwitchesTabsSizesGridsAndCloses()
        {
            StartMap();
            Do("tap MapUI OpenLivesWindow", "tap LivesWindow OpenWindow");
            AddLivesWindow window = Get<AddLivesWindow>("LivesWindow");
            Assert.Same(Host.Find("MapUI"), window.ShopBaseSprite.AnchorTarget);
            // The bottom anchor offset is the truncated negative of 12% of the screen height; for
            // example, a height of 1000 gives -120.
            Assert.Equal((int)(-UnityEngine.Screen.height * 0.12f), window.ShopBaseSprite.AnchorOffsets[3]);

            Do("tap LivesWindow OpenBoosts");
            Assert.True(Active("LivesBoosts"));
            Assert.False(Active("LivesWeapons"));
            Assert.Equal(220f, window.BoostsGrid.cellWidth);
            Assert.Equal(378f, window.BoostsGrid.cellHeight);
            Assert.Equal(198, window.BoostSprites[7].width);
            Do("tap LivesWindow OpenWeapons");
            Assert.True(Active("LivesWeapons"));
            Assert.Equal(378, window.WeaponSprites[0].height);

            Do("tap LivesWindow CloseShop");
            Assert.False(Active("LivesWindow"));
            NoErrors();
        }

        [Fact]
        public void M13_RewardedAdsGrantGoldAndHard()
        {
            StartMap();
            Do("tap MapUI OpenLivesWindow", "tap FreeItem ShowADSItem");
            // The free ad item pays 500 gold and 1 hard, and the map's ad button 300 gold and 1
            // hard.
            Labels("5500", "6");
            Do("tap MapUI OnClickAds");
            Labels("5800", "7");
            NoErrors();
        }

        [Fact]
        public void M14_SettingsTurnSoundAndMusicOffAndOn()
        {
            StartMap();
            Do("tap MapUI OnClickOpenSettings");
            SettingsWindo settings = Get<SettingsWindo>("Settings");
            AudioSource music = Get<AudioSource>("LevelAudio");
            Assert.True(Active("Settings"));
            Assert.Same(settings.SoundOn, settings.SoundSprite.sprite);

            Do("tap Settings OnClickChangeSound");
            Assert.False(SoundsController.Instance.SoundIsOn);
            // Turning sound off also mutes the map music and swaps the button sprite; a second tap
            // restores both.
            Assert.True(music.mute);
            Assert.Same(settings.SoundOff, settings.SoundSprite.sprite);

            Do("tap Settings OnClickChangeSound");
            Assert.True(SoundsController.Instance.SoundIsOn);
            Assert.False(music.mute);
            Assert.Same(settings.SoundOn, settings.SoundSprite.sprite);
            Do("tap Settings Close");
            Assert.False(Active("Settings"));
            NoErrors();
        }

        [Fact]
        public void M15_PromocodeFailsOrSucceedsThenQuits()
        {
            StartMap();
            // A wrong code shows Fail and hides the entry view.
            Do("tap MapUI OpenPromocodeWindow", "type PromocodeInput abc", "tap Promocode CheckAnswer");
            Assert.True(Active("Fail"));
            Assert.False(Active("Success"));
            Assert.False(Active("EnterState"));

            Do("tap MapUI OpenPromocodeWindow");
            Assert.True(Active("EnterState"));
            // Reopening the window returns to the entry view with an empty input.
            Assert.Equal(string.Empty, Screen("PromocodeInput"));
            Do("type PromocodeInput nueiotcunwiuiwubrgox", "tap Promocode CheckAnswer");
            Assert.True(Active("Success"));
            Assert.False(Active("Fail"));
            Do("tap Promocode Quit");
            Assert.False(Active("Promocode"));
            NoErrors();
        }

        [Fact]
        public void M16_AboutUsAnchorsSizesItsPanelAndCloses()
        {
            StartMap();
            Do("tap MapUI OnClickOpenSettings", "tap AboutUs OpenWindow", "tap AboutUs SetPanelPerfect");
            AboutUsWindow about = Get<AboutUsWindow>("AboutUs");
            Assert.Same(Host.Find("MapUI"), about.BaseSprite.AnchorTarget);
            // Compared to two decimals, the clip region is 988 wide and 504 high.
            Assert.Equal(988f, about.AboutUsPanel.baseClipRegion.z);
            Assert.Equal(504f, about.AboutUsPanel.baseClipRegion.w, 2);
            Assert.Equal(1000, about.BaseInfoSprite.width);
            Assert.Equal(1200, about.BaseInfoSprite.height);
            Do("tap AboutUs Close");
            Assert.False(Active("AboutUs"));
            NoErrors();
        }

        [Fact]
        public void M17_BuilderOpensWhileRunsRemainElseItsBuyWindowSellsOnlyToAPayer()
        {
            StartMap();
            PlayerPrefs.SetInt("FreeConstructor", 1);
            Do("tap MapUI OpenConstructorWindow");
            // With a free run left, the builder opens directly and the buy window stays hidden.
            Assert.True(Active("Constructor(Clone)"));
            Assert.False(Active("ConstructorBuy"));

            Do("tap Constructor(Clone) Close");
            PlayerPrefs.SetInt("FreeConstructor", 0);
            PlayerDataHandler.AddPlayerSomeHard(300);
            Do("tap MapUI OpenConstructorWindow");
            Assert.True(Active("ConstructorBuy"));
            Assert.False(Active("Constructor(Clone)"));
            // The 305 hard would be enough, but without a paid purchase the month is refused. The
            // hard stays at 305 and IfConstructorOpened stays false.
            Do("tap ConstructorBuy BuyMonth");
            Assert.Equal(305, PlayerDataHandler.GetPlayerCurrentHard);
            Assert.True(Active("ConstructorBuy"));
            Assert.False(PlayerDataHandler.IfConstructorOpened);

            UnityPurchasing.PaidForTests = true;
            // With PaidForTests true, the store purchase goes through and adds hard. BuyDay then
            // succeeds, ending at 395 hard, closing the buy window and opening the builder.
            Do("tap MapUI OpenMonewWindow", "tap HardItem1 OnClickBuyCurrency", "tap ConstructorBuy BuyDay");
            Assert.Equal(395, PlayerDataHandler.GetPlayerCurrentHard);
            Assert.False(Active("ConstructorBuy"));
            Assert.True(Active("Constructor(Clone)"));
            // A day's purchase sets an end date just under one day ahead.
            Assert.InRange(PurchaseDaysLeft(), 0.99, 1);
            NoErrors();
        }

        [Fact]
        public void M18_BuilderStoresTheChoicesInMission666AndPlaysIt()
        {
            StartMap();
            GameObject heroine = Resources.Load<GameObject>("Prefabs/Heroine");
            Do("tap MapUI OpenConstructorWindow", "tap ConstructorHeroine OnClickHero");
            Assert.Equal(heroine.GetComponent<PlayerCharacter>().FunName, Screen("ConstructorHeroName"));
            Assert.Equal("Уровень:   1", Screen("ConstructorRangText"));
            Do("tap Constructor(Clone) HeroOnClickNext");
            Assert.True(Active("WeaponsView"));
            Assert.False(Active("HeroView"));
            string[] weapons = { "tap ConstructorWeapon14 OnClickWeapon", "tap ConstructorWeapon16 OnClickWeapon", "tap ConstructorWeapon14 OnClickWeapon",
                "tap Constructor(Clone) WeaponsOnClickNext" };
            // The taps 14, 16 and 14 end with the stored weapons 14, 16 and 13.
            Do(weapons);
            Do("tap LocationPark OnClickLocaiton", "tap Constructor(Clone) LocationOnClickNext");
            Assert.Equal("Парк", Screen("LocationName"));
            Assert.True(Active("ZombiesView"));
            // Back to the hero and through the steps again: the zombies step starts empty and wants a pick.
            Do("tap ConstructorTank OnClickZombie", "tap Constructor(Clone) ZombiesOnClickNext", "tap Constructor(Clone) OpenHeroView",
                "tap Constructor(Clone) HeroOnClickNext");
            Do(weapons);
            Do("tap Constructor(Clone) LocationOnClickNext", "tap Constructor(Clone) ZombiesOnClickNext");
            // Returning to the hero view and stepping through again clears the zombie choices. The
            // zombies view stays open until one is picked.
            Assert.Equal("", Screen("ZombieName1"));
            Assert.True(Active("ZombiesView"));
            Do("tap ConstructorZombie2 OnClickZombie", "tap ConstructorTank OnClickZombie", "tap ConstructorTank OnClickZombie");
            // The second Tank tap adds no duplicate, so the third name stays empty.
            Assert.Equal(new[] { "Быстрый зомби", "Танк", "" }, new[] { 1, 2, 3 }.Select(i => Screen("ZombieName" + i)));
            Do("tap Constructor(Clone) ZombiesOnClickNext", "tap ConstructorBoostDamage OnClickBoost", "tap ConstructorBoostHeal100 OnClickBoost",
                "tap ConstructorBoostAmmo50 OnClickBoost", "tap ConstructorBoostSpeed OnClickBoost", "tap Constructor(Clone) BoostsOnClickNext");
            Assert.Equal("дух", Screen("ConstructorDiff"));
            Do("tap Constructor(Clone) OnClickDiff3");
            Assert.Equal("черпак", Screen("ConstructorDiff"));
            Do("tap Constructor(Clone) OnClickStart");
            Assert.NotEmpty(Screen("BroText"));
            Do("wait 6");

            MissionSettings mission = Resources.Load<MissionSettings>("Missions/666");
            Assert.Same(heroine, mission.Player);
            Assert.Equal(new[] { 14, 16, 13 }, mission.Weapons);
            Assert.Same(Resources.Load<GameObject>("Prefabs/Locations/Park"), mission.MissionLocation);
            Assert.Equal(new[] { "Prefabs/Zombie2", "Prefabs/Tank" }.Select(Resources.Load<GameObject>), mission.Zombies);
            // Four boosts are tapped, but only the first three (Damage, Heal100, Ammo50) are
            // stored.
            Assert.Equal(new[] { BoostType.Damage, BoostType.Heal100, BoostType.Ammo50 }, mission.BoostsInConstructor);
            Assert.Equal("черпак", mission.DifficultyName);
            // Difficulty 3 is stored with an HP modifier of 18.
            Assert.Equal(18, mission.ZombieHPModificator);
            Assert.Equal(666, PlayerPrefs.GetInt("LevelToLoad"));
            Assert.Equal("BattleScene", Host.SceneName);
            // The run is saved as mission 666. Starting it uses one of the two free runs M1 starts
            // with, leaving 1.
            Assert.Equal(1, PlayerPrefs.GetInt("FreeConstructor"));
            Do("wait 0.1");
            Assert.Equal("Сложность:\nчерпак", Screen("Difficulty"));
            NoErrors();
        }

        [Fact]
        public void M19_LeaderboardsShowWhatAWonBattlePosted()
        {
            StartMap();
            // Shortening mission 2's distance to 2 units on the loaded resource lets a two-second
            // walk win it.
            Resources.Load<MissionSettings>("Missions/2").DistanceToTravel = 2f;
            StartBattle(2);
            Do("stick 1 0", "wait 2", "stick 0 0");
            Assert.Equal("победа!", Screen("Result"));
            Do("tap ResultWindow OnClickContinue", "wait 0.1");
            // The board shows the 500 coins that win added to CoinsEarned.
            Assert.Contains("LEADERBOARD_COINS_ID: 500", Printed("tap MapUI showLeaderBoard"));
            NoErrors();
        }

        [Fact]
        public void M20_WindowsOpenAndCloseAllShutsThem()
        {
            StartMap();
            Do("tap City1 OnCityClicked", "tap MapUI OpenMonewWindow");
            // Opening the money window hides the city window, yet settings, lives and promo code
            // windows can stay open together.
            Assert.False(Active("CityWindow"));
            Assert.True(Active("MoneyWindow"));
            Do("tap MapUI OnClickOpenSettings", "tap MapUI OpenLivesWindow", "tap MapUI OpenPromocodeWindow");
            Assert.True(Active("Settings") && Active("LivesShop") && Active("Promocode"));

            Do("tap City1 OnCityClicked", "tap CityWindow OnClickEquip", "tap Shop OpenBoostShop", "tap MapUI CloseAllWindows");
            // The closing tap hides each of the five windows. The window name is the assertion
            // message, so a failure says which one stayed open.
            foreach (string window in new[] { "MoneyWindow", "CityWindow", "WeaponsShop", "BoostsShop", "EquipWindow" })
                Assert.False(Active(window), window);
            NoErrors();
        }

        [Fact]
        public void P3_MoneyWindowWeaponButtonsFollowOwnershipAndBuyForTheWeaponsCurrency()
        {
            StartMap();
            AddMoneyWindow window = Get<AddMoneyWindow>("MoneyWindow");
            // Gun 14 for 1500 gold: the purchase takes 5000 to 3500 and swaps the buy button for
            // the equip button.
            window.ShowWeaponInfo(14, 1500, PlayerCurrency.Gold);
            Assert.True(window.ButtonBuyWeapon.activeSelf);
            Assert.False(window.ButtonEquipWapon.activeSelf);
            window.OnClickBuyWeapon();
            Assert.Equal(3500, PlayerDataHandler.GetPlayerCurrentGold);
            Assert.True(PlayerDataHandler.IsPlayerHaveThisGun(14));
            Assert.True(window.ButtonEquipWapon.activeSelf);
            Assert.False(window.ButtonBuyWeapon.activeSelf);

            // Gun 16 at 20 hard is refused with 5 hard, and the buy button stays.
            window.ShowWeaponInfo(16, 20, PlayerCurrency.Hard);
            window.OnClickBuyWeapon();
            Assert.Equal(5, PlayerDataHandler.GetPlayerCurrentHard);
            Assert.False(PlayerDataHandler.IsPlayerHaveThisGun(16));
            Assert.True(window.ButtonBuyWeapon.activeSelf);

            window.ShowWeaponInfo(14, 1500, PlayerCurrency.Gold);
            window.OnClickEquipWeapon();
            // After OnClickEquipWeapon, OnClickChange3 puts gun 14 in gun slot index 2.
            Do("tap EquipWindow OnClickChange3");
            Assert.Equal(14, PlayerDataHandler.GetPlayerActiveGun(2));
            window.ShowBoostInfo(6);
            window.OnClickEquipBoost();
            // Boost 6 picked through the money window goes to boost slot index 0 through
            // OnClickChange1.
            Do("tap EquipWindow OnClickChange1");
            Assert.Equal(6, PlayerDataHandler.GetPlayerActiveBoost(0));
            NoErrors();
        }

        [Fact]
        public void P3_LivesWindowShowsEquipForAnOwnedWeaponAndEquipsBoosts()
        {
            StartMap();
            AddLivesWindow window = Get<AddLivesWindow>("LivesWindow");
            // Gun 13 is owned from the starter data, so equip shows. Gun 15 is not owned, so buy
            // shows.
            window.ShowWeaponInfo(13, 0, PlayerCurrency.Gold);
            Assert.True(window.ButtonEquipWapon.activeSelf);
            Assert.False(window.ButtonBuyWeapon.activeSelf);
            window.ShowWeaponInfo(15, 3000, PlayerCurrency.Gold);
            Assert.True(window.ButtonBuyWeapon.activeSelf);

            // Boost 7 from the lives window opens the equip window, and OnClickChange2 writes it
            // to slot index 1.
            window.ShowBoostInfo(7);
            window.OnClickEquipBoost();
            Assert.True(Active("EquipWindow"));
            Do("tap EquipWindow OnClickChange2");
            Assert.Equal(7, PlayerDataHandler.GetPlayerActiveBoost(1));
            NoErrors();
        }

        [Fact]
        public void P4_BuilderItemsHighlightTheChosenOneAndDimTheOthers()
        {
            StartMap();
            Do("tap MapUI OpenConstructorWindow");
            ConstructorWindowHeroItem hero = Get<ConstructorWindowHeroItem>("ConstructorHero");
            ConstructorWindowHeroItem heroine = Get<ConstructorWindowHeroItem>("ConstructorHeroine");
            // An unselected hero's sprite is drawn at red 0.5 and the selected one at 1. The
            // selection frames differ in green.
            hero.MarkHeroSelection(false);
            heroine.MarkHeroSelection(true);
            Assert.Equal(0.5f, hero.HeroSprite.color.r);
            Assert.Equal(1f, heroine.HeroSprite.color.r);
            Assert.Equal(0.57254905f, hero.CurrentSelectionItem.GetComponent<UI2DSprite>().color.g);
            Assert.Equal(0.63529414f, heroine.CurrentSelectionItem.GetComponent<UI2DSprite>().color.g);

            ConstructorWindowLocationItem street = Get<ConstructorWindowLocationItem>("LocationStreet");
            ConstructorWindowLocationItem park = Get<ConstructorWindowLocationItem>("LocationPark");
            // Each location compares itself to the chosen one: the chosen one is drawn at red 1
            // and the others at 0.3.
            street.MarkLocation(park.CurrentLocation);
            park.MarkLocation(park.CurrentLocation);
            Assert.Equal(0.3f, street.LocationSprite.color.r);
            Assert.Equal(1f, park.LocationSprite.color.r);

            ConstructorWindowZombieItem tank = Get<ConstructorWindowZombieItem>("ConstructorTank");
            ConstructorWindowZombieItem boss = Get<ConstructorWindowZombieItem>("ConstructorBoss");
            var chosen = new GameObject[] { null, tank.Zombie, null };
            // A zombie found anywhere in the chosen array, with null entries ignored, is drawn at
            // red 1, and one absent from it at 0.3.
            tank.MarkZombieSelection(chosen);
            boss.MarkZombieSelection(chosen);
            Assert.Equal(1f, tank.ZombieSprite.color.r);
            Assert.Equal(0.3f, boss.ZombieSprite.color.r);
            NoErrors();
        }
    }
}
