using UnityEngine;
using Xunit;
using Info = GameplayManager.ResultScreenInfo;
using Visual = Character.CharacterVisual;

namespace Tests
{
    // The end of a match or a race: the result rows a finished game leaves, the rewards popup, the result screens
    // and the pause popup.
    public class ResultTests : HostTest
    {
        static GameplayManager Gameplay { get { return GameplayManager.Instance; } }
        static Character Alex { get { return PlayerManager.Instance.GetCharacter(Visual.Boy); } }

        // As a game ends in division 1, match 1: Alex against Ivan (or Emma with two players), the rows in result order.
        void Finish(GameplayManager.Game i_Game, bool i_TwoPlayers, bool i_Won, params Info[] i_Rows)
        {
            Boot();
            Play("wait 6", "click Day1", "wait 0.5", "click Button", "wait 1");
            Gameplay.Mode = i_TwoPlayers ? GameplayManager.GameplayMode.MultiPlayer : GameplayManager.GameplayMode.SinglePlayer;
            Gameplay.SelectedGame = i_Game;
            Gameplay.SetCharacter(GameplayManager.Player.Player1, Visual.Boy);
            Gameplay.SetCharacter(GameplayManager.Player.Player2, i_TwoPlayers ? Visual.Girl : Visual.OppBoy1);
            Gameplay.PlayerHasWon = i_Won;
            foreach (Info row in i_Rows) Gameplay.AddResultScreenCharacter(row);
        }

        static string Shown(string i_Text) { return i_Text.Replace("\r", ""); }

        [Fact]
        public void AWonMatchGivesItsCoinsThenTheResultScreenShowsBothRows()
        {
            Finish(GameplayManager.Game.Tennis, false, true, new Info(Visual.Boy, 30, 6, 2), new Info(Visual.OppBoy1, 14, 2, 0));
            PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.RewardsPopup);
            Assert.Contains("text: 0001200\ntext: You won!\ntext: 150 coins", Shown(Play("wait 0.5", "show")));
            Assert.True(Alex.IsMatchWon(GameplayManager.Game.Tennis, 0, 0));
            Assert.False(Alex.IsMatchLock(GameplayManager.Game.Tennis, 0, 1));

            string shown = Shown(Play("click Continue", "wait 1", "show"));
            Assert.IsType<ResultTennisScreen>(ApplicationManager.Instance.CurrentScreen);
            Assert.Contains("text: Hobbyist Match 1\ntext: Alex\ntext: 6\ntext: Ivan\ntext: 2\ntext: Alex\ntext: Winner\ntext: Train 2 more times to become Amateur", shown);
            Assert.Contains("text: Divisions", shown);
            Assert.Equal(1UL, Alex.Statistics.m_TennisWin);
            Assert.Equal(30UL, Alex.Statistics.m_TennisPoints);
            Assert.Equal(14UL, Alex.Statistics.m_TennisPointsAgainst);
            Assert.Equal(2UL, Alex.Statistics.m_TennisAce);
        }

        [Fact]
        public void ALostMatchCountsTheLosersRowAndLeavingClearsTheResults()
        {
            Finish(GameplayManager.Game.Tennis, false, false, new Info(Visual.OppBoy1, 26, 6, 3), new Info(Visual.Boy, 17, 4, 1));
            ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.ResultTennisScreen);
            Assert.Contains("text: Ivan\ntext: 6\ntext: Alex\ntext: 4\ntext: Alex\ntext: Loser", Shown(Play("wait 1", "show")));
            Assert.Equal(1UL, Alex.Statistics.m_TennisPlayed);
            Assert.Equal(0UL, Alex.Statistics.m_TennisWin);
            Assert.Equal(17UL, Alex.Statistics.m_TennisPoints);
            Assert.Equal(1UL, Alex.Statistics.m_TennisAce);
            Assert.Equal(1050UL, PlayerManager.Instance.Coins);

            Play("click Training", "wait 1");
            Assert.IsType<TrainningScreen>(ApplicationManager.Instance.CurrentScreen);
            Assert.Empty(Gameplay.ResultScreenInfoList);
        }

        [Fact]
        public void TwoPlayersTennisShowsEachPlayersResultAndNoAdviceForAnAllStar()
        {
            Finish(GameplayManager.Game.Tennis, true, true, new Info(Visual.Boy, 25, 6, 0), new Info(Visual.Girl, 20, 5, 0));
            Alex.IncrementStrengh(20);
            Alex.IncrementDexterity(20);
            Alex.IncrementSpeed(20);
            ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.ResultTennisScreenMultiPlayer);
            string shown = Shown(Play("wait 1", "show"));
            Assert.Contains("screen: ResultTennisScreenMultiPlayer", shown);
            Assert.Contains("text: Alex\ntext: Emma\ntext: Alex\ntext: Winner\ntext: Emma\ntext: Loser\ntext: ", shown);
            Assert.Equal(0UL, Alex.Statistics.m_TennisPlayed);
        }

        [Fact]
        public void TheRaceResultListsTheRacersByTimeAndTheFirstWinBonusIsGivenOnce()
        {
            Finish(GameplayManager.Game.JetSki, false, true, new Info(Visual.Boy, 61.5f), new Info(Visual.OppBoy1, 62.25f), new Info(Visual.OppBoy2, 70f), new Info(Visual.OppBoy3, 75f));
            PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.RewardsPopup);
            Play("wait 0.5", "click Continue", "wait 1");
            Assert.Equal(1050UL + 150, PlayerManager.Instance.Coins);
            Assert.Contains("text: Hobbyist Race 1\ntext: Alex\ntext: 1:01.50\ntext: Ivan\ntext: 1:02.25\ntext: Jack\ntext: 1:10.00\ntext: Karl\ntext: 1:15.00\ntext: Alex\ntext: Winner", Shown(Play("show")));

            PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.RewardsPopup);
            Assert.Contains("text: 100 coins", Play("wait 0.5", "show"));
            Assert.Equal(1050UL + 250, PlayerManager.Instance.Coins);
        }

        [Fact]
        public void TwoPlayersRaceShowsBothTimesAndWhoWon()
        {
            Finish(GameplayManager.Game.JetSki, true, false, new Info(Visual.Girl, 58f), new Info(Visual.Boy, 59.5f), new Info(Visual.OppBoy1, 60f), new Info(Visual.OppBoy2, 61f));
            ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.ResultJetskiScreenMultiPlayer);
            Assert.Contains("text: Emma\ntext: 0:58.00\ntext: Alex\ntext: 0:59.50\ntext: Ivan\ntext: 1:00.00\ntext: Jack\ntext: 1:01.00\ntext: Alex\ntext: Loser\ntext: Emma\ntext: Winner", Shown(Play("wait 1", "show")));
        }

        // Stats then back, next then back, training then back and back: never the result screen again.
        [Fact]
        public void BackAfterAResultScreenGoesWhereItsOwnBackGoesThenToTheMainMenu()
        {
            Finish(GameplayManager.Game.Tennis, false, false);
            System.Func<string, AbstractScreen> back = i_Button =>
            {
                Gameplay.AddResultScreenCharacter(new Info(Visual.OppBoy1, 26, 6, 3));
                Gameplay.AddResultScreenCharacter(new Info(Visual.Boy, 17, 4, 1));
                ApplicationManager.Instance.LoadScreen(ApplicationConfig.SCREEN.ResultTennisScreen);
                Play("wait 1", "click " + i_Button, "wait 1", "click Back", "wait 1");
                return ApplicationManager.Instance.CurrentScreen;
            };
            Assert.IsType<DivisionScreen>(back("Stats"));
            Assert.IsNotAssignableFrom<BaseResultScreen>(back("Next"));
            Assert.IsType<SportsCenterScreen>(back("Training"));
            Play("key Escape", "wait 1");
            Assert.IsType<MainMenuScreen>(ApplicationManager.Instance.CurrentScreen);
            Assert.Equal(0, Host.ErrorCount);
        }

        [Fact]
        public void PauseStopsTimeUntilResumedAndRestartsOrQuitsThroughTheLevel()
        {
            Finish(GameplayManager.Game.Tennis, false, false);
            int restarts = 0, quits = 0;
            Gameplay.m_Restart = () => restarts++;
            Gameplay.m_OnQuit = () => quits++;

            PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.PausePopup);
            float time = Time.time;
            Play("wait 1");
            Assert.Equal(time, Time.time);
            Play("key Escape", "wait 0.1");
            Assert.Empty(PopupManager.Instance.m_ListPopup);
            Assert.Equal(1f, Time.timeScale);

            PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.PausePopup);
            Play("wait 0.5", "click Restart");
            Assert.Equal(1, restarts);
            Assert.Equal(1f, Time.timeScale);

            PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.PausePopup);
            Play("wait 0.5", "click Quit", "wait 0.5");
            Assert.Equal(1, quits);
            Assert.Equal(1, restarts);
            Assert.Empty(PopupManager.Instance.m_ListPopup);
            Assert.Contains("DivisionScreen", Log.ToString());
        }
    }
}
