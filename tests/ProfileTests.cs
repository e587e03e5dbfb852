using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ProfileTests : HostTest
    {
        static PlayerManager Players { get { return PlayerManager.Instance; } }
        static Character Athlete(int i) { return Players.GetCharacter((Character.CharacterVisual)i); }

        void StartGame()
        {
            Boot();
            Play("wait 6");
        }

        void Restart()
        {
            Host.Quit();
            Host.Reset();
            StartGame();
        }

        [Fact]
        public void AProfileSavedIsLoadedBackAtTheNextStart()
        {
            StartGame();
            Players.AddCoins(200);
            Athlete(1).IncrementSpeed(3);
            Athlete(1).Name = "Zed";
            Athlete(1).Statistics.UpdateTennis(true, 24, 10, 2);
            Players.AddPerkBought(PlayerManager.Perks.kickstart);
            Athlete(2).StartTraining(new TrainingSession(Character.CharacterSkills.Dexterity, 2, 0, 1, 0, 0, 30));
            ProgressionManager.Instance.SetTutorialDone(ProgressionManager.eTutorial.knTennis);
            GameplayManager.Instance.P1Character = Athlete(1);

            Restart();
            Assert.Equal(1200UL, Players.Coins);
            Assert.Equal("Zed", Athlete(1).Name);
            Assert.Equal(5, Athlete(1).GetSpeedvalue());
            Assert.Equal(24UL, Athlete(1).Statistics.m_TennisPoints);
            Assert.Equal(1, Players.PerkBought(PlayerManager.Perks.kickstart));
            Assert.Equal(Character.CharacterState.Training, Athlete(2).State);
            Assert.Equal(30, Athlete(2).Training.m_SkipCost);
            Assert.True(ProgressionManager.Instance.IsTutorialDone(ProgressionManager.eTutorial.knTennis));
            Assert.False(ProgressionManager.Instance.IsTutorialDone(ProgressionManager.eTutorial.knJetSki));
            Assert.Same(Athlete(1), GameplayManager.Instance.P1Character);

            // Records for slots that hold no athlete here are read and dropped; the others keep their own.
            MemoryStream save = new MemoryStream();
            ProgressionManager.Instance.SaveGame(new BinaryWriter(save));
            Players.GetCharacters()[0] = Players.GetCharacters()[2] = null;
            Athlete(1).Statistics.Reset();
            ProgressionManager.Instance.LoadGame(new BinaryReader(new MemoryStream(save.ToArray())));
            Assert.Equal(24UL, Athlete(1).Statistics.m_TennisPoints);
        }

        [Fact]
        public void TheDailyRewardStaysOnOfferUntilItIsCollectedOnceADay()
        {
            StartGame();
            Restart();
            Assert.IsType<DailyRewardsScreen>(ApplicationManager.Instance.CurrentScreen);
            string shown = Play("show");
            Assert.Contains("text: 0001000", shown);
            Assert.Contains("button: Day1\ntext: Day 1\ntext: 50\ntext: coins\ntext: To collect", shown.Replace("\r", ""));
            Assert.Contains("text: 0001050", Play("click Day1", "wait 0.5", "click Button", "wait 1", "show"));
            Assert.IsType<MainMenuScreen>(ApplicationManager.Instance.CurrentScreen);

            Restart();
            Assert.IsType<MainMenuScreen>(ApplicationManager.Instance.CurrentScreen);
            Assert.Equal(1050UL, Players.Coins);
            Assert.Equal(1, Players.ConsecutivePlay);
        }

        [Fact]
        public void TheStreakGoesOnTheNextDayAndStartsAgainAfterAGap()
        {
            StartGame();
            DateTime today = DateTime.Today;
            Players.SetPlayerInfo(2, today.AddDays(-1), 0, 0, 0);
            Assert.True(Players.PlayToday());
            Assert.Equal(2, Players.ConsecutivePlay);
            Players.SetPlayerInfo(3, today.AddDays(-2), 0, 0, 0);
            Assert.True(Players.PlayToday());
            Assert.Equal(0, Players.ConsecutivePlay);
            Assert.Equal(today.AddDays(-2), Players.LastDayPlayed);
        }

        [Fact]
        public void NamingAndTrainingAnAthleteRanksItUp()
        {
            StartGame();
            Play("click Day1", "wait 0.5", "click Button", "wait 1", "click SportsCenter", "wait 1", "click Athlete", "wait 0.5", "click Athlete0", "wait 0.5");
            Assert.Contains("field: Name = Alex", Play("show"));
            Assert.Contains("text: Ace\ntext: Hobbyist", Play("type Name Ace", "click Create", "wait 0.5", "show").Replace("\r", ""));
            Assert.True(Athlete(0).WasNamed);

            Play("click Training", "wait 1", "click Pack3", "click Start", "wait 0.5");
            Assert.Equal(Character.CharacterState.Training, Athlete(0).State);
            Assert.Equal(950UL, Players.Coins);
            string shown = Play("click Skip", "wait 1", "show");
            Assert.Equal(4, Athlete(0).GetStrenghtValue());
            Assert.Equal(Character.CharacterRank.amateur, Athlete(0).RankClass);
            Assert.Contains("text: Ace ranked up from Hobbyist to Amateur!", shown);
            Assert.Contains("text: Amateur", Play("wait 6", "show"));
            Assert.Equal(900UL, Players.Coins);
        }

        [Fact]
        public void TheTrainingAndStatsScreensShowTheWordsOfTheLanguageSheet()
        {
            string sheet = Path.Combine(SaveFolder, "Languages", "EN_0.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(sheet));
            File.WriteAllText(sheet, File.ReadAllText(Path.Combine(Resources.Folder, "Languages", "EN_0.xml")).Replace(">Strength<", ">Force<").Replace(">Jet-ski<", ">Scooter<"));
            Resources.Folder = SaveFolder;
            StartGame();
            Play("click Day1", "wait 0.5", "click Button", "wait 1", "click SportsCenter", "wait 1", "click Athlete", "wait 0.5", "click Athlete0", "wait 0.5", "type Name Ace", "click Create", "wait 0.5");
            string shown = Play("click Training", "wait 1", "click Pack0", "click Start", "wait 0.5", "show");
            Assert.Contains("text: +1 Force 50^ 00:05:00", shown);
            Assert.Contains("text: Ace: Force ", shown);
            Assert.Contains("text: Force 00:04:", shown);
            Assert.Contains("text: Scooter: 0/0", Play("click Stats", "wait 1", "show"));
        }

        [Fact]
        public void CoinsAreNotTakenWhenThePlayerIsShort()
        {
            StartGame();
            Assert.False(Players.RemoveCoins(1001));
            Assert.Equal(1000UL, Players.Coins);
            Assert.True(Players.RemoveCoins(1000));
            Assert.Equal(0UL, Players.Coins);
            Assert.Equal(0UL, Players.TotalCoinsEarned);
        }

        [Fact]
        public void SkillsStayInTheVisualsRangeAndSetTheRank()
        {
            StartGame();
            Character athlete = Athlete(0);
            Assert.Equal(8, athlete.IncrementStrengh(20));
            Assert.Equal(2, athlete.IncrementDexterity(-5));
            Assert.Equal(Character.CharacterRank.amateur, athlete.RankClass);
            athlete.IncrementDexterity(10);
            Assert.Equal(Character.CharacterRank.pro, athlete.RankClass);
            athlete.IncrementSpeed(10);
            Assert.Equal(Character.CharacterRank.allstar, athlete.RankClass);
            Assert.Equal(Character.CharacterRank.hobbyist, GameplayManager.GetRankWithData(0.1f, 0.1f, 0.1f));
            Assert.Equal(Character.CharacterRank.allstar, GameplayManager.GetRankWithData(1f, 1f, 1f));
        }

        [Fact]
        public void WinningAMatchUnlocksTheNextOneAndTheLastTheNextDivision()
        {
            StartGame();
            Character athlete = Athlete(0);
            GameplayManager.Game tennis = GameplayManager.Game.Tennis;
            Assert.False(athlete.IsMatchLock(tennis, 0, 0));
            Assert.True(athlete.IsMatchLock(tennis, 0, 1));
            DivisionManager.Instance.SelectDivision(0);
            DivisionManager.Instance.SelectMatch(0);
            athlete.SetMatchWon(tennis, 0, 0);
            Assert.True(athlete.IsMatchWon(tennis, 0, 0));
            Assert.False(athlete.IsMatchLock(tennis, 0, 1));
            Assert.True(athlete.IsMatchLock(tennis, 1, 0));
            DivisionManager.Instance.SelectMatch(4);
            athlete.SetMatchWon(tennis, 0, 4);
            Assert.False(athlete.IsMatchLock(tennis, 1, 0));
            Assert.True(athlete.IsMatchLock(GameplayManager.Game.JetSki, 0, 1));
        }
    }
}
