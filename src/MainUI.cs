/*
 * Battle HUD reached through a lazily found singleton. It forwards attack, boost, weapon-change
 * and pause buttons to BattleController and displays the values the battle pushes back: health,
 * experience, ammo, quest progress, boosts and difficulty. Quest text depends on the quest kind
 * stored by SetQuestSprite, and the bars depend on widths captured in SetHeroMaxHPValue, so both
 * must run before their value setters. Pausing works through Time.timeScale.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class MainUI : MonoBehaviour
{
    public GameObject Joystick;

    public EndBattleWindow BattleResultWindow;

    private static MainUI _instance;
    public static MainUI Instance
    {
        get
        {
            // Returns the cached instance if there is one. Otherwise it searches the scene, and if
            // nothing is found it creates an empty GameObject with a new MainUI whose inspector
            // references are all unset.
            if (_instance)
            {
                return _instance;
            }

            _instance = FindObjectOfType<MainUI>();

            if (_instance == null)
            {
                GameObject go = new GameObject();
                _instance = go.AddComponent<MainUI>();
            }
            
            return _instance;
        }
    }
    
    public UILabel QuestDataLabel;
    public UISprite QuestDataSprite;
    MissionQuest currentQuest;
    public GameObject QuestObjectAll;
    
    public UILabel PlayerHPLabel;
    public UILabel PlayerXPLabel;
    public UISprite PlayerHPSprite;
    public UISprite PlayerXPSprite;

    public UILabel AmmoAmountLabel;

    private int playerHPSpriteBaseLength = 173;
    int playerMaxHP;
    int playerMaxXP;
    int HPSpriteMaxWidth;
    int XPSpriteMaxWidth;

    public GameObject RedScreen;
    
    public UILabel DiffLabel;

    public UISprite[] Boosts;
    public UILabel[] BoostsAmount;

    public UI2DSprite WeaponSprite;

    public GameObject StarterObject;
    public GameObject[] BattleInfoLabels;

    public GameObject PauseWindow;
    
    public void OnClickMeeleAttack()
    {
        BattleController.Instance.Player.AttackMeele();
    }

    public void OnClickRangeAttack()
    {
        BattleController.Instance.Player.AttackRange();        
    }

    public void OnClickPause()
    {
        // A time scale of exactly zero counts as paused, so the button toggles. Muting happens
        // only on this path, while QuitPause always unmutes.
        if (Time.timeScale.Equals(0f))
        {
            QuitPause();
        }
        else
        {
            StartPause();
            LevelAudio.Instance.Mute();
        }
    }

    public void SetNoQuest()
    {
        QuestObjectAll.SetActive(false);
    }

    public void SetQuestSprite(MissionQuest quest, object additional = null)
    {
        currentQuest = quest;

        // The sprite name is a prefix plus "Quest", e.g. Time gives "ClockQuest", and Boss and
        // Enemies both give "HeadQuest". Loot uses additional's text as the prefix, so it needs a
        // non-null additional. An unlisted kind gives just "Quest".
        string qname = string.Empty;
        switch (quest)
        {
            case MissionQuest.Time:
                qname = "Clock";
                break;
            case MissionQuest.Movement:
                qname = "Boot";
                break;
            case MissionQuest.Boss:
                qname = "Head";
                break;
            case MissionQuest.Loot:
                qname = additional.ToString();
                break;
            case MissionQuest.Enemies:
                qname = "Head";
                break;
        }

        qname += "Quest";

        QuestDataSprite.spriteName = qname;
    }

    public void SetQuestInfo(object info, object additional = null)
    {
        string qname = string.Empty;
        // Formats info according to the kind stored by SetQuestSprite. The casts unbox, so Time
        // needs a boxed int and Movement a boxed float, or the cast throws.
        switch (currentQuest)
        {
            case MissionQuest.Time:
                int inInt = (int)info;
                // Splits a count of seconds: 125 gives "2:05" with the seconds padded to two
                // digits, while 45 stays "45" with no minutes part.
                int sec = inInt % 60;
                int min = inInt / 60;

                if (min < 1)
                {
                    qname = sec.ToString();
                }
                else
                {
                    qname = min.ToString() + ":" + sec.ToString("00");
                }
                
                break;
            case MissionQuest.Movement:
                float inFloat = (float)info;
                // The float is truncated toward zero, so 12.9 shows as "12".
                int inIntFloat = (int) inFloat;
                qname = inIntFloat.ToString();
                break;
            case MissionQuest.Boss:
                qname = info.ToString();
                break;
            case MissionQuest.Loot:
                // Shows info over additional, e.g. "3 / 10"; additional must be non-null here and
                // in the Enemies case.
                qname = info.ToString() + " / " + additional.ToString();
                break;
            case MissionQuest.Enemies:
                Debug.LogError("change final");

                qname = info.ToString() + " / " + additional.ToString();

                break;
        }

        QuestDataLabel.text = qname;
    }

    public void SetHeroMaxHPValue(int maxHP)
    {
        playerMaxHP = maxHP;

        PlayerHPLabel.text = maxHP.ToString();

        // The bars' widths at this moment become their full-bar widths, so this call must come
        // before any HP or XP update and while both bars are drawn at full length.
        HPSpriteMaxWidth = PlayerHPSprite.width;
        XPSpriteMaxWidth = PlayerXPSprite.width;
    }

    public void SetHeroHPValue(int newHP, bool fromDamage = false)
    {
        if (newHP > 0)
        {
            PlayerHPLabel.text = newHP.ToString();

            // Bar width scales with the HP fraction, e.g. 50 of 200 HP on a 180-pixel bar gives
            // 45. Zero or negative HP shows "0" with an empty bar and plays no damage flash.
            PlayerHPSprite.width = (int)(((float)newHP / playerMaxHP) * HPSpriteMaxWidth);
            if (fromDamage)
            {
                PlayGotDamageEffect();
            }
        }
        else
        {
            PlayerHPLabel.text = "0";
            PlayerHPSprite.width = 0;
        }
    }
    #region XP

    public void SetHeroMaxXPValue(int maxXP)
    {

        // The maximum is fixed at 1 and maxXP only feeds the label, because the XP bar below shows
        // only the fractional part of the value.
        playerMaxXP = 1;

        if (PlayerXPLabel != null)
        {
            PlayerXPLabel.text = maxXP.ToString();
        }
    }

    public void SetHeroXPValue(float newXP)
    {
        if (newXP > 0)
        {
            if (PlayerXPLabel != null)
            {
                PlayerXPLabel.text = newXP.ToString("N");
            }

            if (PlayerXPSprite != null)
            {
                // Only the part after the decimal point fills the bar: 3.75 XP on a 200-pixel bar
                // gives 150, and a whole number such as 4.0 gives an empty bar.
                PlayerXPSprite.width = (int)((newXP - Mathf.Floor(newXP)) / playerMaxXP * XPSpriteMaxWidth);
            }
        }
        else
        {
            if (PlayerXPLabel != null)
            {
                PlayerXPLabel.text = "0";
            }

            if (PlayerXPSprite != null)
            {
                PlayerXPSprite.width = 0;
            }
        }
    }
    #endregion XP

    public void PlayGotDamageEffect()
    {
        StartCoroutine(redScreenEffect());
    }

    IEnumerator redScreenEffect()
    {
        RedScreen.SetActive(true);

        // WaitForSeconds runs on scaled time, so a flash started while paused stays on until time
        // resumes.
        yield return new WaitForSeconds(0.1f);

        RedScreen.SetActive(false);
    }

    public void SetAmmoValue(int ammoAmount)
    {
        AmmoAmountLabel.text = ammoAmount.ToString();
    }

    public void SetDifficultyName(string diffName)
    {
        if (diffName == null || diffName.Equals(string.Empty))
        {
            DiffLabel.text = string.Empty;
        }
        else
        {
            DiffLabel.text = "Сложность:\n" + diffName;
        }
    }

    public void SetBoostsSprites(BoostType[] boosts)
    {
        // Slots follow the order of the boosts argument, which must not be longer than Boosts. A
        // type with no case here gets an empty sprite name.
        for (int i = 0; i < boosts.Length; ++i)
        {
            string nameString = string.Empty;

            switch (boosts[i])
            {
                case BoostType.Heal25:
                    nameString = "heal25B";
                    break;
                case BoostType.Heal50:
                    nameString = "heal50B";
                    break;
                case BoostType.Heal100:
                    nameString = "heal100B";
                    break;
                case BoostType.Speed:
                    nameString = "speedB";
                    break;
                case BoostType.Damage:
                    nameString = "hitB";
                    break;
                case BoostType.Defence:
                    nameString = "defenceB";
                    break;
                case BoostType.Ammo50:
                    nameString = "cart1B";
                    break;
                case BoostType.Ammo100:
                    nameString = "cart2B";
                    break;
            }

            Boosts[i].spriteName = nameString;
        }
    }

    public void SetBoosAmount(int num, int val)
    {
        BoostsAmount[num].text = val.ToString();
    }

    public void OnClickBoost1()
    {
        BattleController.Instance.ActivatePlayerBoostRequest(0);
    }

    public void OnClickBoost2()
    {
        BattleController.Instance.ActivatePlayerBoostRequest(1);
    }

    public void OnClickBoost3()
    {
        BattleController.Instance.ActivatePlayerBoostRequest(2);
    }

    public void SetWeaponWisually(RangeWeapon weapon)
    {
        WeaponSprite.sprite2D = weapon.GunSprite;
    }

    public void OnClickChangeWeaponButton()
    {
        BattleController.Instance.Player.ChangeRangeWeapon(null);
    }

    public void ShowStarter()
    {
        StartCoroutine(StarterVisualizatior());
    }

    IEnumerator StarterVisualizatior()
    {
        // Ten steps 0.1 seconds apart: the object shows after even steps and hides after odd ones,
        // giving five blinks over about a second. It is then left hidden.
        for (int i = 0; i < 10; ++i)
        {

            yield return new WaitForSeconds(0.1f);

            StarterObject.SetActive(i % 2 == 0);
        }

        StarterObject.SetActive(false);
    }

    public void StartPause()
    {
        // A time scale of 0 also halts WaitForSeconds coroutines, such as the red flash and the
        // starter blink, until QuitPause sets it back to 1.
        PauseWindow.SetActive(true);
        SetBattleLabelsVisualState(false);
        Time.timeScale = 0f;
    }

    public void QuitPause()
    {
        LevelAudio.Instance.UnMute();
        SetBattleLabelsVisualState(true);
        Time.timeScale = 1f;
        PauseWindow.SetActive(false);
    }

    public void OnClickQuitMission()
    {
        // QuitPause restores time and sound and shows the battle labels, so they are hidden again
        // right away before 1000 damage is applied to the player.
        QuitPause();
        SetBattleLabelsVisualState(false);
        BattleController.Instance.Player.GetDamage(1000);
    }

    public void ShowBattleResults(bool success, int coinsCollected, int zombiesKilled, MissionSettings mission)
    {
        // Hides the joystick and battle labels and fills the result window, then sends a "level"
        // event carrying the mission asset's name.
        Joystick.SetActive(false);
        SetBattleLabelsVisualState(false);
        BattleResultWindow.SetInfo(success, coinsCollected, zombiesKilled);

        EasyMoneySDK.SendEvent("level" + mission.name);
    }

    public GameObject HandObject;

    public void ShowHand()
    {
        HandObject.SetActive(true);
    }
    
    public void ShowAds()
    {
        // An ad is shown only when the ads system is initialized and has one ready; otherwise the
        // call does nothing and no reward follows.
        if (Advertisement.isInitialized && Advertisement.IsReady())
        {

            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleAdsShowResult;

            Advertisement.Show(options);
        }
    }

    void HandleAdsShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a fully watched ad pays out, adding 3 hard currency and 300 gold; skipped or
            // failed views give nothing.
            case ShowResult.Finished:
                Debug.Log("Ads Reward");
                //reward player
                PlayerDataHandler.AddPlayerSomeHard(3);
                PlayerDataHandler.AddPlayerSomeGold(300);
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }

    void SetBattleLabelsVisualState(bool state)
    {
        for (int i = 0; i < BattleInfoLabels.Length; ++i)
        {
            BattleInfoLabels[i].SetActive(state);
        }
    }

}
