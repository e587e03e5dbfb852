using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class JetskiTests : HostTest
    {
        const string Press = "press ButtonLowerRight", Release = "release ButtonLowerRight";
        bool m_Booted;

        static TurboTimeBaseCar[] Cars { get { return TurboTimeRefManager.Instance.m_CarArray; } }
        static TurboTimeBaseCar Human { get { return Cars[0]; } }

        static FieldInfo Info(string name)
        {
            return typeof(TurboTimeBaseCar).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
        }

        static float Field(TurboTimeBaseCar car, string name)
        {
            return (float)Info(name).GetValue(car);
        }

        static void FramesWhile(Func<bool> condition)
        {
            for (int i = 0; i < 3000 && condition(); i++) Frames(1);
        }

        // Race 1 of division 1 with the first athlete and these perks, as the perk selection starts it.
        void LoadRace(params PlayerManager.Perks[] perks)
        {
            if (!m_Booted) { Boot(); Play("wait 6"); m_Booted = true; }
            GameplayManager gameplay = GameplayManager.Instance;
            gameplay.SelectedGame = GameplayManager.Game.JetSki;
            gameplay.P1Character = PlayerManager.Instance.GetCharacter(0);
            gameplay.PlayerGamePerks.Clear();
            perks.CopyTo(gameplay.PlayerGamePerks.m_Perks, 0);
            DivisionManager.Instance.SelectDivision(0);
            gameplay.LoadSelectedLevel();
        }

        // The button held from the start; at the ramp let go that long after the take-off (never if negative).
        // Stops at the landing.
        void JumpTheRamp(float releaseAfter, params PlayerManager.Perks[] perks)
        {
            LoadRace(perks);
            Play(Press);
            FramesWhile(() => Human.transform.position.y <= 0f);
            if (releaseAfter >= 0f) Play("wait " + releaseAfter, Release);
            FramesWhile(() => Human.transform.position.y > 0f);
        }

        [Fact]
        public void ARaceWithTheButtonHeldEndsWithEveryCarInAndTheResultsInFinishOrder()
        {
            LoadRace();
            string countdown = Play("wait 1", "show").Replace("\r", "");
            Assert.Contains("screen: HUDOneButtonRacing\ntext: 2\ntext: Pos 4/4\n", countdown);
            Assert.Contains("button: ButtonLowerRight", countdown);
            string start = Play(Press, "wait 2.5", "show");
            Assert.Contains("text: GO!", start);
            Assert.Contains("text: Lap 1/3", start);
            Assert.Contains("text: " + MathUtils.FloatTimeToString(Human.GetCurrentTime()), start);
            Assert.Contains("text: Lap 2/3", Play("wait 25", "show"));

            Play("wait 45");
            Assert.All(Cars, car => Assert.True(car.HasFinished()));
            TurboTimeBaseCar[] order = Cars.OrderBy(car => car.GetCurrentTime()).ToArray();
            Assert.Equal(order.Select(car => car.m_Visual.m_Visual), GameplayManager.Instance.ResultScreenInfoList.Select(r => r.m_Visual));
            float[] times = order.Select(car => car.GetCurrentTime()).ToArray();
            Assert.Equal(times[2], times[3]); // the last two crossed together: the last is shown a second later
            times[3] += 1f;
            Assert.Equal(times, GameplayManager.Instance.ResultScreenInfoList.Select(r => r.m_JetskiRaceTime));
            Character.Stats stats = GameplayManager.Instance.P1Character.Statistics;
            Assert.Equal(1UL, stats.m_JetSkiPlayed);
            Assert.Equal(1UL, stats.m_JetSkiWin);
            Assert.Equal(Human.GetCurrentTime(), stats.m_JetSkiDivTime[0].m_MatchTime[0]);
            Assert.True(GameplayManager.Instance.PlayerHasWon);
            Assert.Contains("RewardsPopup", Log.ToString());
        }

        // Every car crosses the line in the same step, in the order opposite to their update order (the human car's first).
        [Fact]
        public void TheFirstCarAcrossTheLineWinsWhateverTheOrderTheCarsAreUpdatedIn()
        {
            LoadRace();
            Play(Press, "wait 4");
            for (int i = 0; i < Cars.Length; i++)
            {
                Info("m_CurrentLap").SetValue(Cars[i], 3);
                Info("m_SplineDistance").SetValue(Cars[i], TurboTimeRefManager.Instance.m_Spline.Length - 0.1f + 0.02f * i);
                Info("m_CurrentSpeed").SetValue(Cars[i], 20f);
            }
            string shown = Play("wait 5", "show");
            Assert.Equal(Cars.Reverse().Select(car => car.m_Visual.m_Visual), GameplayManager.Instance.ResultScreenInfoList.Select(r => r.m_Visual));
            Assert.Contains("text: Loser", shown);
            Assert.False(GameplayManager.Instance.PlayerHasWon);
            Assert.Equal(0UL, GameplayManager.Instance.P1Character.Statistics.m_JetSkiWin);
        }

        [Fact]
        public void CarsInRankByTheirTimeAndTheRaceWaitsForTheHumanRacer()
        {
            LoadRace();
            string shown = Play("wait 90", "show");
            TurboTimeBaseCar[] ai = Cars.Skip(1).ToArray();
            Assert.All(ai, car => Assert.True(car.HasFinished()));
            Assert.Equal(ai.OrderBy(car => car.GetCurrentTime()), ai.OrderBy(car => TurboTimeLevelManager.Instance.GetMyPosition(Array.IndexOf(Cars, car))));
            Assert.Equal(4, TurboTimeLevelManager.Instance.GetMyPosition(0));
            Assert.Contains("text: Pos 4/4", shown);
            Assert.Empty(GameplayManager.Instance.ResultScreenInfoList);
            Assert.DoesNotContain("ResultJetskiScreen", Log.ToString());
        }

        [Fact]
        public void TheAISlowsDownAheadOfTheLeaderAndCatchesUpBehindIt()
        {
            LoadRace();
            Play(Press);
            Human.StartCar();
            Play("wait 3.2");
            Assert.All(Cars.Skip(1), car => Assert.True(Field(car, "m_MaxSpeedVariation") > 0f));
            Play(Release, "wait 12");
            Assert.All(Cars.Skip(1), car => Assert.True(Field(car, "m_MaxSpeedVariation") < 0f));
        }

        [Fact]
        public void ATrickLetGoBeforeTheLandingGivesABoostAndOneHeldThroughTheLandingFails()
        {
            JumpTheRamp(0.5f);
            Assert.True(Human.StoredPower > 0f);
            Assert.True(Field(Human, "m_BoostAfterJump") > 0f);
            float landedSpeed = Field(Human, "m_CurrentSpeed");

            JumpTheRamp(-1f);
            Assert.Equal(0f, Human.StoredPower);
            Assert.Equal(0f, Field(Human, "m_BoostAfterJump"));
            Assert.True(Field(Human, "m_CurrentSpeed") < landedSpeed / 2f);
        }

        [Theory]
        [InlineData(PlayerManager.Perks.stellarAccel, "m_Acceleration", 1.5f)]
        [InlineData(PlayerManager.Perks.momentumEnthusiast, "m_StoredPower", 1.5f)]
        [InlineData(PlayerManager.Perks.momentumSpecialist, "m_StoredPower", 2f)]
        [InlineData(PlayerManager.Perks.boostTrick, "m_BoostAfterJump", 1.25f)]
        [InlineData(PlayerManager.Perks.nitroTrick, "m_BoostAfterJump", 1.5f)]
        [InlineData(PlayerManager.Perks.speedAcrobat, "m_CurrentSpeed", 1.05f)]
        [InlineData(PlayerManager.Perks.lightningAcrobat, "m_CurrentSpeed", 1.1f)]
        public void EachPerkChangesItsPartOfALandedTrick(PlayerManager.Perks perk, string field, float factor)
        {
            JumpTheRamp(0.5f);
            float without = Field(Human, field);
            JumpTheRamp(0.5f, perk);
            Assert.Equal(factor, Field(Human, field) / without, 2);
        }

        [Fact]
        public void KickstartStartsTheRaceFasterWithAFullMomentumBar()
        {
            LoadRace();
            Play(Press, "wait 5");
            float without = Human.ComputedPosition;
            LoadRace(PlayerManager.Perks.kickstart);
            Play(Press, "wait 5");
            Assert.Equal(Field(Human, "m_MaxPowerBar"), Human.StoredPower);
            Assert.True(Human.ComputedPosition > without);
        }

        [Fact]
        public void PauseRestartsTheRaceFromItsCountdownAndQuitStopsIt()
        {
            LoadRace();
            string shown = Play(Press, "wait 6", "click Pause", "wait 0.5", "click Restart", "wait 1", "show").Replace("\r", "");
            Assert.Contains("text: 2\ntext: Pos 4/4\ntext: \ntext: \ntext: 0:00.00\n", shown);
            TurboTimeBaseCar ai = Cars[1];
            Play(Press, "wait 6", "click Pause", "wait 0.5", "click Quit", "wait 80");
            Assert.False(ai.HasFinished());
            Assert.IsType<DivisionScreen>(ApplicationManager.Instance.CurrentScreen);
            Assert.Equal(FabricManagerExt.Group.UI_GROUP, FabricManagerExt.Instance.LoadedBank);
            Assert.Equal(0UL, GameplayManager.Instance.P1Character.Statistics.m_JetSkiPlayed);
            Assert.DoesNotContain("RewardsPopup", Log.ToString());
            Assert.Equal(0, Host.ErrorCount);
        }
    }
}
