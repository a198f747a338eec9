/*
 * Tests for the PlayerDataHandler rules on saved data. Lives and boost counts never drop below
 * zero. A bought constructor period extends from its current end while still active, and restarts
 * from now once it has expired.
 */
using System;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The saved-data rules the shops, the battle and the builder rest on.</summary>
    public class PlayerDataHandlerTests : GameTest
    {
        [Fact]
        public void LivesStartAtFiveAndStopAtZero()
        {
            Assert.Equal(5, PlayerDataHandler.GetCurrentHealthAmount());
            // Six deletions from five lives; the sixth checks that the count stays at zero instead
            // of going negative.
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
            // Two decrements from one; the second must leave zero.
            PlayerDataHandler.DecrementPlayerBoostCount((int)BoostType.Speed);
            Assert.Equal(0, PlayerDataHandler.GetPlayerBoostCount((int)BoostType.Speed));
            // A boost type never incremented reads as zero.
            Assert.Equal(0, PlayerDataHandler.GetPlayerBoostCount((int)BoostType.Heal25));
        }

        [Fact]
        public void BoughtPeriodExtendsFromItsEndAndRunsOut()
        {
            PlayerDataHandler.AddConstructorPurchase(1);
            Assert.True(PlayerDataHandler.IfConstructorOpened);
            PlayerDataHandler.AddConstructorPurchase(7);
            // Seven days are added to the one day still left, so about eight remain (1 + 7).
            Assert.InRange(PurchaseDaysLeft(), 7.99, 8.0);

            // Setting the stored end three days in the past expires the period, so the next
            // purchase counts from now and gives one day, not -2.
            PlayerPrefs.SetString("ConstructorPurchaseEnd", DateTime.UtcNow.AddDays(-3).Ticks.ToString());
            Assert.False(PlayerDataHandler.IfConstructorOpened);
            PlayerDataHandler.AddConstructorPurchase(1);
            Assert.InRange(PurchaseDaysLeft(), 0.99, 1.0);
        }
    }
}
