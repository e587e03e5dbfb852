using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TennisTests : HostTest
    {
        static TennisManager Manager { get { return TennisManager.Instance; } }
        static ScoreManager Score { get { return ScoreManager.Instance; } }
        static HumanTennisPlayer Human { get { return (HumanTennisPlayer)Manager.mPlayer1; } }
        static Transform Ball { get { return Manager.mBallRef.transform; } }
        static UIButton Button { get { return Manager.m_HUD.m_Button1; } }
        bool m_Pressed, m_Aim = true;

        // Division 1, match 1, as the perk popup's play button starts it.
        void StartMatch(bool i_TutorialDone = true)
        {
            ToMainMenu();
            if (i_TutorialDone) ProgressionManager.Instance.SetTutorialDone(ProgressionManager.eTutorial.knTennis);
            GameplayManager game = GameplayManager.Instance;
            game.SelectedGame = GameplayManager.Game.Tennis;
            game.P1Character = PlayerManager.Instance.GetCharacter(Character.CharacterVisual.Boy);
            DivisionManager.Instance.SelectDivision(0);
            DivisionManager.Instance.SelectMatch(0);
            game.SetCharacter(GameplayManager.Player.Player2, DivisionManager.Instance.SelectedMatch.Tennis.OpponentSetting.m_OpponentsVisual);
            UnityEngine.Random.seed = 1;
            game.LoadSelectedLevel();
            Frames(1);
        }

        void ButtonFrame()
        {
            m_Pressed = ButtonFrame(Human, Button, m_Pressed, m_Aim);
            Frames(1);
        }

        // A human player's scripted button, one frame: a tap at the top of the toss; held while the ball comes,
        // released in the hit range when aiming and the perk arrow points into the court, else once the ball is
        // level. Returns whether the button is held.
        public static bool ButtonFrame(TennisPlayer i_Player, UIButton i_Button, bool i_Pressed, bool i_Aim)
        {
            Transform ball = TennisManager.Instance.mBallRef.transform;
            float side = i_Player.TeamIndex == 1 ? 1f : -1f;
            float inFront = (ball.position.z - i_Player.transform.position.z) * side;
            bool arrowIn = i_Aim && Mathf.Abs(((HumanTennisPlayer)i_Player).PerkArrowTarget.x) < 3f;
            if (i_Player.GetState == TennisPlayer.STATE.THROWING && ball.rigidbody.velocity.y <= 0f)
            {
                i_Button.Press();
                i_Button.Release();
            }
            else if (!i_Pressed && i_Player.AllowedToCharge)
            {
                i_Button.Press();
                return true;
            }
            else if (i_Pressed && ball.position.z * side < 0f && inFront < (arrowIn ? 2.5f : 0f))
            {
                i_Button.Release();
                return false;
            }
            return i_Pressed;
        }

        void PlayUntil(System.Func<bool> i_Done, int i_MaxFrames = 3000)
        {
            for (int i = 0; i < i_MaxFrames && !i_Done(); i++) ButtonFrame();
        }

        void ServeWithTheButton()
        {
            PlayUntil(() => Human.GetState == TennisPlayer.STATE.THROWING && Ball.rigidbody.velocity.y < 0f);
            Button.Press();
            Button.Release();
        }

        // A serve aimed beyond the baseline.
        void ServeOut()
        {
            MoveSpot("ServeTargetSpotHumanMin", 14f);
            MoveSpot("ServeTargetSpotHumanMax", 15f);
            ServeWithTheButton();
        }

        static void MoveSpot(string i_Name, float i_Z)
        {
            Transform spot = GameObject.Find(i_Name).transform;
            spot.position = new Vector3(spot.position.x, 0f, i_Z);
        }

        [Fact]
        public void AMatchPlayedWithTheButtonEndsWithTheRewardsThenTheResults()
        {
            StartMatch();
            Character alex = GameplayManager.Instance.P1Character;
            PlayUntil(() => GameplayManager.Instance.GameIsEnded, 20000);

            Assert.True(GameplayManager.Instance.PlayerHasWon);
            var results = GameplayManager.Instance.ResultScreenInfoList;
            Assert.Equal(new[] { Character.CharacterVisual.Boy, Character.CharacterVisual.OppBoy1 }, results.Select(r => r.m_Visual));
            Assert.Equal(new[] { 2, 0 }, results.Select(r => r.m_TennisGames));
            Assert.Equal(TennisPlayer.STATE.WIN_LOSE, Human.GetState);
            string shown = Play("wait 0.5", "show").Replace("\r", "");
            Assert.Contains("popup: RewardsPopup", shown);
            Assert.Contains("text: Game, set and match Alex", shown);
            Assert.Contains("text: Games 2 - 0", shown);
            Assert.Contains("button: Pause (disabled)", shown);
            Assert.Equal(1050UL + 150, PlayerManager.Instance.Coins);

            shown = Play("click Continue", "wait 1", "show").Replace("\r", "");
            Assert.Contains("screen: ResultTennisScreen", shown);
            Assert.Contains("text: Alex\ntext: 2\ntext: Ivan\ntext: 0", shown);
            Assert.Equal(1UL, alex.Statistics.m_TennisWin);
            Assert.Equal((ulong)Score.TeamTotalPoints(1), alex.Statistics.m_TennisPoints);
        }

        [Fact]
        public void AServeOutIsAFaultAndASecondOneADoubleFault()
        {
            StartMatch();
            ServeOut();
            Frames(60);
            Assert.False(Manager.IsGameInPlay());
            Assert.Equal(0, Score.GetScore_Point(2));

            Frames(60);
            Assert.Equal(TennisPlayer.STATE.THROWING, Human.GetState);
            ServeOut();
            Frames(60);
            Assert.Equal(15, Score.GetScore_Point(2));
            Assert.Contains("text: 0 - 15", Play("show"));
            Assert.Equal(0, Host.ErrorCount);
        }

        [Fact]
        public void AFaultOnAGamesLastPointIsForgottenInTheNextGame()
        {
            StartMatch();
            Score.GainPoint(1);
            Score.GainPoint(1);
            Score.GainPoint(1);
            ServeOut();
            Frames(60);
            Score.GainPoint(1);

            // The opponent serves the next game, out
            MoveSpot("ServeTargetSpot", 20f);
            Frames(250);
            Assert.Equal(2, Manager.ServingTeam);
            Assert.False(Manager.IsGameInPlay());
            Assert.Equal(new[] { 1, 0 }, new[] { Score.GetScore_Game(1), Score.GetScore_Game(2) });
            Assert.Equal(0, Score.GetScore_Point(1));
        }

        [Fact]
        public void ARallyIsWonByADoubleBounceAndAnotherLostOut()
        {
            StartMatch();
            PlayUntil(() => Manager.mPlayer2.HitBallCount == 1);
            Assert.Equal(GameObject.Find("FX_BallHit").transform.position, GameObject.Find("FX_BallTrail").transform.position);
            Manager.mPlayer2.m_Reach = 0f;
            PlayUntil(() => !Manager.IsGameInPlay());
            Assert.Equal(15, Score.GetScore_Point(1));
            Assert.DoesNotContain("ball_out", Log.ToString());

            // Shots now go 80 degrees wide when hit at the front of the range
            Manager.mPlayer2.m_Reach = 2.5f;
            Manager.m_PlayerGameSkills.minAngleToHitTheBall = Manager.m_PlayerGameSkills.maxAngleToHitTheBall = 80f;
            PlayUntil(() => Manager.IsGameInPlay());
            PlayUntil(() => Human.AllowedToCharge);
            Button.Press();
            PlayUntil(() => Ball.position.z < 0f && Ball.position.z - Human.transform.position.z < 3f);
            Button.Release();
            PlayUntil(() => !Manager.IsGameInPlay());
            Assert.Equal(15, Score.GetScore_Point(2));
            Assert.Contains("ball_out", Log.ToString());
            Assert.Contains("text: Out!", Play("show"));
            Assert.Equal(0, Host.ErrorCount);
        }

        [Fact]
        public void PauseRestartsTheMatchAndARematchForgetsTheFirstResults()
        {
            StartMatch();
            Score.GainPoint(2);
            Assert.Contains("text: 0 - 0\n", Play("key Escape", "wait 0.5", "click Restart", "wait 0.5", "show").Replace("\r", ""));
            Assert.Equal(0, Score.GetScore_Point(2));
            Assert.Equal(1f, Time.timeScale);
            ServeWithTheButton();
            Frames(10);
            Assert.Equal(global::Ball.STATE.SERVED, Manager.mBallRef.CurrentState);

            for (int i = 0; i < 7; i++) Score.GainPoint(2);
            PlayUntil(() => Manager.IsGameInPlay() && Human.GetState == TennisPlayer.STATE.THROWING);
            ServeOut();
            Frames(120);
            ServeOut();
            Frames(250);
            Assert.False(GameplayManager.Instance.PlayerHasWon);
            Assert.IsType<ResultTennisScreen>(ApplicationManager.Instance.CurrentScreen);
            Assert.Equal(2, GameplayManager.Instance.ResultScreenInfoList.Count);
            GameplayManager.Instance.m_Restart();
            Assert.Empty(GameplayManager.Instance.ResultScreenInfoList);
            Assert.False(GameplayManager.Instance.GameIsEnded);
            Assert.Equal(0, Score.GetNumberOfGames());

            GameplayManager.Instance.m_OnQuit();
            Assert.Equal(FabricManagerExt.Group.UI_GROUP, FabricManagerExt.Instance.LoadedBank);
            Assert.Null(Human.transform.Find("Boy"));
        }

        [Fact]
        public void QuitDuringTheOpponentsServeStopsTheMatch()
        {
            StartMatch();
            ServeOut();
            Frames(60);
            for (int i = 0; i < 4; i++) Score.GainPoint(2);
            for (int i = 0; i < 600 && Manager.mPlayer2.GetState != TennisPlayer.STATE.THROWING; i++) Frames(1);
            Play("click Pause", "wait 0.5", "click Quit", "wait 120");
            Assert.IsType<DivisionScreen>(ApplicationManager.Instance.CurrentScreen);
            Assert.Equal(0UL, GameplayManager.Instance.P1Character.Statistics.m_TennisPlayed);
            Assert.Empty(GameplayManager.Instance.ResultScreenInfoList);
            Assert.Equal(0, Host.ErrorCount);
        }

        [Fact]
        public void PointsGoThroughDeuceAndAdvantageAndTheHudCallsThemFromTheServer()
        {
            StartMatch();
            int[] winners = { 1, 1, 1, 2, 2, 2 };
            foreach (int team in winners) Score.GainPoint(team);
            Assert.Equal("Deuce", Manager.m_HUD.m_ScoreText.Text);
            Score.GainPoint(2);
            Assert.True(Score.GetScore_Adv(2));
            Assert.Equal("40 - AD", Manager.m_HUD.m_ScoreText.Text);
            Score.GainPoint(1);
            Assert.False(Score.GetScore_Adv(1) || Score.GetScore_Adv(2));
            Score.GainPoint(1);
            Score.GainPoint(1);
            Assert.Equal(new[] { 1, 0, 0, 0 }, new[] { Score.GetScore_Game(1), Score.GetScore_Game(2), Score.GetScore_Point(1), Score.GetScore_Point(2) });
            Assert.Equal("Game Alex", Manager.m_HUD.m_ResultText.Text);
            Assert.False(Score.HasPerfectGame(1));
        }

        [Fact]
        public void TwoGamesWinTheMatchAndAllItsPointsMakeAPerfectGame()
        {
            StartMatch();
            for (int i = 0; i < 7; i++) Score.GainPoint(1);
            Assert.False(Manager.mGameIsOver);
            Score.GainPoint(1);
            Assert.True(Manager.mGameIsOver);
            Assert.Equal(1, Score.GetScore_Set(1));
            Assert.True(Score.HasPerfectGame(1));
            Assert.False(Score.HasPerfectGame(2));
            Assert.Equal("Game, set and match Alex", Manager.m_HUD.m_ResultText.Text);
        }

        [Fact]
        public void BouncesAreJudgedByTheCourtZoneTheyFallIn()
        {
            StartMatch();
            string[] zones = { "ServeLeftUp", "ServeRightUp", "BackUp", "CorridorUpLeft", "ServeLeftDown", "ServeRightDown", "BackDown", "Outside" };
            Collider[] colliders = zones.Select(z => GameObject.Find(z).collider).ToArray();
            string[] serveIn = zones.Where((z, i) => Judge(() => Manager.BallCollisionForServe(colliders[i]), 1)).ToArray();
            Assert.Equal(new[] { "ServeLeftUp" }, serveIn);
            serveIn = zones.Where((z, i) => Judge(() => Manager.BallCollisionForServe(colliders[i]), 2)).ToArray();
            Assert.Equal(new[] { "ServeRightDown" }, serveIn);
            string[] rallyIn = zones.Where((z, i) => Judge(() => Manager.BallCollision(colliders[i]), 1)).ToArray();
            Assert.Equal(new[] { "ServeLeftUp", "ServeRightUp", "BackUp" }, rallyIn);
            rallyIn = zones.Where((z, i) => Judge(() => Manager.BallCollision(colliders[i]), 2)).ToArray();
            Assert.Equal(new[] { "ServeLeftDown", "ServeRightDown", "BackDown" }, rallyIn);
        }

        // True if the ball that team i_Team sent is in: the point goes on.
        static bool Judge(System.Action i_Bounce, int i_Team)
        {
            GameplayManager.Instance.m_Restart();
            Manager.TeamWhoHits = i_Team;
            Manager.Playing = true;
            i_Bounce();
            return Manager.IsGameInPlay();
        }

        [Fact]
        public void ALateHitIsALobOrAShotIntoTheNet()
        {
            StartMatch();
            Vector3 ball = new Vector3(1f, 1f, -10f);
            Manager.m_LateHitParams.m_LobChance = 100f;
            Human.IsLateHit = true;
            Vector3 lob = Manager.HumanHit(ball, PowerBarController.PowerLvlType.Pwr2, 0f, Human);
            Assert.True(Human.m_IsNextHitLob);
            Assert.True(Manager.IsNextShotPerfect);
            Assert.Equal(2.25f * 0.914f, HeightAtTheNet(ball, lob), 2);

            Manager.m_LateHitParams.m_LobChance = 0f;
            Manager.IsNextShotPerfect = false;
            Vector3 low = Manager.HumanHit(ball, PowerBarController.PowerLvlType.Pwr2, 0f, Human);
            Assert.Equal(0.5f * 0.914f, HeightAtTheNet(ball, low), 2);

            Human.IsLateHit = false;
            Vector3 normal = Manager.HumanHit(ball, PowerBarController.PowerLvlType.Pwr2, 0f, Human);
            Assert.False(Human.m_IsNextHitLob);
            Assert.True(HeightAtTheNet(ball, normal) > 0.914f + 0.1f);
        }

        static float HeightAtTheNet(Vector3 i_From, Vector3 i_Velocity)
        {
            float t = -i_From.z / i_Velocity.z;
            return i_From.y + i_Velocity.y * t + Physics.gravity.y * t * t / 2f;
        }

        [Fact]
        public void ASmashOffTheOpponentsLateHitLobEndsThePoint()
        {
            StartMatch();
            UnityEngine.Random.seed = 2;
            TennisMatchSetting match = DivisionManager.Instance.SelectedMatch.Tennis;
            match.m_OpponentMaxShot = 0;
            match.m_OpponentMaxShotMissPerc = match.m_OpponentLobChance = 100f;
            Manager.m_LateHitParams.m_LobChance = 0f;
            m_Aim = false;
            PlayUntil(() => Human.m_IsNextHitPerfect);
            PlayUntil(() => !Manager.IsGameInPlay(), 300);
            Assert.Equal(15, Score.GetScore_Point(1));
        }

        [Fact]
        public void HoldingTheButtonChargesThePowerBarUpToTheAthletesTier()
        {
            StartMatch();
            ServeWithTheButton();
            PlayUntil(() => Human.AllowedToCharge);
            Button.Press();
            Frames(40);
            Assert.Equal(0.33f, Human.Power);
            Assert.Equal(PowerBarController.PowerLvlType.Pwr1, Human.PowerLevel);
            Assert.Contains("obs_mb_charge", Log.ToString());
        }

        [Fact]
        public void TheFirstMatchShowsTheTutorialsTwoPages()
        {
            StartMatch(false);
            string shown = Play("wait 0.5", "show");
            Assert.Contains("popup: TutorialInGame", shown);
            Assert.Contains("text: Tap when the ball is at the top of the toss to serve.", shown);
            shown = Play("click Ok", "wait 0.5", "show");
            Assert.Contains("text: Hold the button as the ball comes to charge your shot, release it to hit.", shown);
            Play("click Ok", "wait 0.5");
            Assert.Empty(PopupManager.Instance.m_ListPopup);
            Assert.True(ProgressionManager.Instance.IsTutorialDone(ProgressionManager.eTutorial.knTennis));
        }
    }
}
