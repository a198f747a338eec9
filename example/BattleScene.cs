/*
 * Builds the battle scene's objects in code. It creates the camera and a BattleController wired to
 * a fresh QuestMachine, the joystick, and the coin and boost-effect prefabs that Prefabs holds. It
 * then creates a MainUI whose fields point at the labels, sprites and windows made under it, and
 * finally the audio objects. Prefabs.Register has to run first, because only it sets the prefab
 * properties read here.
 */
using System;
using UnityEngine;
using B = Example.Build;

namespace Example
{
    /// <summary>
    /// The battle scene (index 2) as its .unity file holds it: the camera, BattleController with its
    /// quest machine, coin and boost-effect prefabs, MainUI with its labels, sprites and windows,
    /// the sound effects and the music. BattleController spawns the hero and the location.
    /// </summary>
    public static class BattleScene
    {
        public static void Build()
        {
            B.Obj("Camera").AddComponent<Camera2DFollow>();

            // The joystick is made before both components so BattleController and MainUI can hold
            // the same object. It starts at the root and is moved under MainUI further down.
            var joystick = new GameObject("Joystick", typeof(RectTransform));
            BattleController controller = B.Obj("BattleController").AddComponent<BattleController>();
            controller.QuestMachine = ScriptableObject.CreateInstance<QuestMachine>();
            controller.CoinPrefab = Prefabs.Coin;
            controller.BoostEffectHeal = Prefabs.HealEffect;
            controller.BoostEffectSpeed = Prefabs.SpeedEffect;
            controller.BoostEffectDamage = Prefabs.DamageEffect;
            controller.BoostEffectDefence = Prefabs.DefenceEffect;
            controller.Joystick = joystick.GetComponent<RectTransform>();

            GameObject uiRoot = B.Obj("MainUI");
            MainUI ui = uiRoot.AddComponent<MainUI>();
            // Passing false keeps the joystick's local position, rotation and scale unchanged
            // instead of preserving its world placement under the new parent.
            joystick.transform.SetParent(uiRoot.transform, false);
            ui.Joystick = joystick;

            ui.QuestObjectAll = B.Obj("Quest", uiRoot);
            ui.QuestDataSprite = B.Child<UISprite>(ui.QuestObjectAll, "QuestIcon");
            ui.QuestDataLabel = B.Label(ui.QuestObjectAll, "QuestInfo");

            GameObject hero = B.Obj("HeroInfo", uiRoot);
            ui.PlayerHPSprite = Bar(hero, "HPBar");
            ui.PlayerHPLabel = B.Label(hero, "HP");
            ui.PlayerXPSprite = Bar(hero, "XPBar");
            ui.PlayerXPLabel = B.Label(hero, "XP");
            ui.DiffLabel = B.Label(hero, "Difficulty");

            GameObject weapon = B.Obj("Weapon", uiRoot);
            ui.WeaponSprite = B.Child<UI2DSprite>(weapon, "WeaponIcon");
            ui.AmmoAmountLabel = B.Label(weapon, "Ammo");

            GameObject boosts = B.Obj("Boosts", uiRoot);
            // These are three boost slots, each with an icon and a count label named with a
            // 1-based suffix: i = 0 gives Boost1 and BoostAmount1.
            ui.Boosts = new UISprite[3];
            ui.BoostsAmount = new UILabel[3];
            for (int i = 0; i < 3; i++)
            {
                ui.Boosts[i] = B.Child<UISprite>(boosts, "Boost" + (i + 1));
                ui.BoostsAmount[i] = B.Label(boosts, "BoostAmount" + (i + 1));
            }
            // The four group objects (quest, hero info, weapon and boosts) are collected into one
            // array on MainUI.
            ui.BattleInfoLabels = new[] { ui.QuestObjectAll, hero, weapon, boosts };

            // These overlays and windows start inactive. The labels inside them are created while
            // they are still closed.
            ui.RedScreen = B.Obj("RedScreen", uiRoot, false);
            ui.StarterObject = B.Obj("Starter", uiRoot, false);
            B.Label(ui.StarterObject, "StarterText", "В бой!");
            ui.HandObject = B.Obj("Hand", uiRoot, false);
            ui.PauseWindow = B.Obj("PauseWindow", uiRoot, false);
            B.Label(ui.PauseWindow, "PauseTitle", "Пауза");

            // The result window's four labels are children of its own object, so they hide and
            // show with it.
            EndBattleWindow result = B.Obj("ResultWindow", uiRoot, false).AddComponent<EndBattleWindow>();
            result.Result = B.Label(result.gameObject, "Result");
            result.CoinsResult = B.Label(result.gameObject, "CoinsResult");
            result.ZombiesResult = B.Label(result.gameObject, "ZombiesResult");
            result.HardResult = B.Label(result.gameObject, "HardResult");
            ui.BattleResultWindow = result;

            B.Audio();
        }

        /// <summary>A health or rank bar at its full width (MainUI scales it from there).</summary>
        static UISprite Bar(GameObject parent, string name)
        {
            UISprite bar = B.Child<UISprite>(parent, name);
            // Both bars, HP and XP, start at this same fixed width.
            bar.width = 173;
            return bar;
        }
    }
}
