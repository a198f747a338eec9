using System;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The saved-data rules the shops, the battle and the builder rest on.</summary>
    public class PlayerDataHandlerTests : GameTest
    {
        [Fact]
        public void SpendingWhenShortSpendsNothing()
        {
            PlayerDataHandler.AddPlayerSomeGold(100);
            PlayerDataHandler.AddPlayerSomeHard(3);

            Assert.False(PlayerDataHandler.SpendSomeGold(101));
            Assert.False(PlayerDataHandler.SpendSomeHard(4));
            Assert.Equal(100, PlayerDataHandler.GetPlayerCurrentGold);
            Assert.Equal(3, PlayerDataHandler.GetPlayerCurrentHard);

            Assert.True(PlayerDataHandler.SpendSomeGold(100));
            Assert.True(PlayerDataHandler.SpendSomeHard(3));
            Assert.Equal(0, PlayerDataHandler.GetPlayerCurrentGold);
            Assert.Equal(0, PlayerDataHandler.GetPlayerCurrentHard);
        }

        [Fact]
        public void LivesStartAtFiveAndStopAtZero()
        {
            Assert.Equal(5, PlayerDataHandler.GetCurrentHealthAmount());
            for (int i = 0; i < 6; i++)
                PlayerDataHandler.DeleteOneHealth();
            Assert.Equal(0, PlayerDataHandler.GetCurrentHealthAmount());
            PlayerDataHandler.IncreaseCurrentLives(3);
            Assert.Equal(3, PlayerDataHandler.GetCurrentHealthAmount());
        }

        [Fact]
        public void BoostCountsStopAtZero()
        {
            PlayerDataHandler.IncrementPlayerBoostCount((int)BoostType.Speed, 2);
            PlayerDataHandler.DecrementPlayerBoostCount((int)BoostType.Speed);
            Assert.Equal(1, PlayerDataHandler.GetPlayerBoostCount((int)BoostType.Speed));
            PlayerDataHandler.DecrementPlayerBoostCount((int)BoostType.Speed);
            PlayerDataHandler.DecrementPlayerBoostCount((int)BoostType.Speed);
            Assert.Equal(0, PlayerDataHandler.GetPlayerBoostCount((int)BoostType.Speed));
            Assert.Equal(0, PlayerDataHandler.GetPlayerBoostCount((int)BoostType.Heal25));
        }

        [Fact]
        public void BuilderOpensWhileFreeRunsRemain()
        {
            Assert.False(PlayerDataHandler.IfConstructorOpened);
            PlayerPrefs.SetInt("FreeConstructor", 1);
            Assert.True(PlayerDataHandler.IfConstructorOpened);
            PlayerPrefs.SetInt("FreeConstructor", 0);
            Assert.False(PlayerDataHandler.IfConstructorOpened);
        }

        [Fact]
        public void BoughtPeriodExtendsFromItsEndAndRunsOut()
        {
            PlayerDataHandler.AddConstructorPurchase(1);
            Assert.True(PlayerDataHandler.IfConstructorOpened);
            PlayerDataHandler.AddConstructorPurchase(7);
            DateTime end = new DateTime(long.Parse(PlayerPrefs.GetString("ConstructorPurchaseEnd")), DateTimeKind.Utc);
            Assert.InRange((end - DateTime.UtcNow).TotalDays, 7.99, 8.0);

            PlayerPrefs.SetString("ConstructorPurchaseEnd", DateTime.UtcNow.AddDays(-3).Ticks.ToString());
            Assert.False(PlayerDataHandler.IfConstructorOpened);
            PlayerDataHandler.AddConstructorPurchase(1);
            end = new DateTime(long.Parse(PlayerPrefs.GetString("ConstructorPurchaseEnd")), DateTimeKind.Utc);
            Assert.InRange((end - DateTime.UtcNow).TotalDays, 0.99, 1.0);
        }
    }
}
