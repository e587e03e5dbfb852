using System;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ShopTests : HostTest
    {
        static PlayerManager Players { get { return PlayerManager.Instance; } }
        static DivisionManager Divisions { get { return DivisionManager.Instance; } }

        // Main menu, play, tennis single: the division screen asks for an athlete first.
        void ToDivisions()
        {
            ToMainMenu();
            Play("click Play", "wait 1", "click TennisSingle", "wait 1", "click Athlete0", "wait 0.5", "click Create", "wait 0.5");
        }

        [Fact]
        public void ALockedMatchCannotBeClickedAndAWonOneShowsItsCheck()
        {
            ToDivisions();
            string shown = Play("show");
            Assert.Contains("text: Division 1", shown);
            Assert.Contains("button: Match1\ntext: Match 1\nbutton: Match2 (disabled)", shown.Replace("\r", ""));
            Assert.Contains("control Match2 is disabled", Play("click Match2", "wait 0.5"));
            Assert.Empty(PopupManager.Instance.m_ListPopup);

            GameplayManager.Instance.P1Character.SetMatchWon(GameplayManager.Game.Tennis, 0, 0);
            shown = Play("click Division2", "wait 0.5", "click Division1", "wait 0.5", "show");
            Assert.True(GameObject.Find("Match1").GetComponent<DivisionPanelItem>().m_CheckGameObj.activeSelf);
            Assert.False(GameObject.Find("Match2").GetComponent<DivisionPanelItem>().m_LockGameObj.activeSelf);
            Assert.Contains("button: Match2\n", shown.Replace("\r", ""));
            Assert.Contains("button: Match3 (disabled)", shown);
        }

        [Fact]
        public void PickingAMatchSelectsItAndOpensThePerkPopup()
        {
            ToDivisions();
            GameplayManager.Instance.P1Character.SetMatchWon(GameplayManager.Game.Tennis, 0, 0);
            Play("click Division2", "click Division1", "wait 0.5", "click Match2", "wait 0.5");
            Assert.Equal(1, Divisions.MatchIndex);
            Assert.Same(Divisions.m_DivisionsArray[0].m_Matchs[1], Divisions.SelectedMatch);
            Assert.Equal(Divisions.SelectedMatch.Tennis.OpponentSetting.m_OpponentsVisual, GameplayManager.Instance.P2Character.Visual);
            Assert.IsType<PerkSelectionPopup>(PopupManager.Instance.TopPopup);
        }

        [Fact]
        public void APerkBoughtWithCoinsIsCountedAndCanBeUsedOncePerSlot()
        {
            ToDivisions();
            Play("click Match1", "wait 0.5", "click kickstart", "wait 0.5", "click Button2", "wait 0.5");
            Assert.Equal(1000UL, Players.Coins);
            Assert.Equal(1, Players.PerkBought(PlayerManager.Perks.kickstart));
            Assert.Contains("text: x0\ntext: Remove", Play("click kickstart", "wait 0.5", "show").Replace("\r", ""));
            PerkSelectionPopup popup = (PerkSelectionPopup)PopupManager.Instance.TopPopup;
            Players.AddPerkBought(PlayerManager.Perks.kickstart);
            Assert.False(popup.AddPerk(PlayerManager.Perks.kickstart));
            Assert.Equal(1, GameplayManager.Instance.PlayerGamePerks.GetPerksInUse());

            Play("click Play", "wait 0.5");
            Assert.Contains("Level: Level_OneButtonTennis", Log.ToString());
            Assert.True(GameplayManager.Instance.PlayerGamePerks.IsPerkExist(PlayerManager.Perks.kickstart));
            Assert.Equal(1, Players.PerkBought(PlayerManager.Perks.kickstart));
        }

        [Fact]
        public void BuyingCoinsThroughTheBillingGivesNothing()
        {
            ToMainMenu();
            string shown = Play("click BuyCoins", "wait 1", "click coins1000", "wait 0.5", "show");
            Assert.Contains("text: $0.99", shown);
            Assert.Contains("Purchase: coins1000 $0.99 (not paid)", Log.ToString());
            Assert.Equal(1050UL, Players.Coins);

            // Only the test answers "paid".
            GameObject.Find("coins1000").GetComponent<ShopPanel>().PurchaseCoinsCallback(PurchaseManager.PurchaseStatus.validated);
            Assert.Equal(2050UL, Players.Coins);
        }

        [Fact]
        public void ThreePerksAtMostAreTakenAndClosingGivesThemBack()
        {
            ToMainMenu();
            for (int i = 1; i <= 4; i++) Players.AddPerkBought((PlayerManager.Perks)i);
            PopupManager.Instance.ShowPopup(ApplicationConfig.POPUP.PerkSelectionPopup);
            Frames(1);
            PerkSelectionPopup popup = (PerkSelectionPopup)PopupManager.Instance.TopPopup;
            for (int i = 1; i <= 3; i++) Assert.True(popup.AddPerk((PlayerManager.Perks)i));
            Assert.False(popup.AddPerk(PlayerManager.Perks.momentumSpecialist));
            Assert.Equal(1, Players.PerkBought(PlayerManager.Perks.momentumSpecialist));
            Assert.Equal(0, Players.PerkBought(PlayerManager.Perks.kickstart));

            popup.OnClick_Close();
            for (int i = 1; i <= 4; i++) Assert.Equal(1, Players.PerkBought((PlayerManager.Perks)i));
            Assert.Empty(PopupManager.Instance.m_ListPopup);
        }

        [Fact]
        public void OnlyTheTournamentsLastMatchIsTheLastOfTheTournament()
        {
            Boot();
            Divisions.SelectDivision(DivisionManager.INDEX_TOURNEMENT);
            Assert.True(Divisions.IsTournamentLevel());
            Assert.False(Divisions.IsCurrentLevelLastOfTournament());
            Divisions.SelectMatch(DivisionManager.NB_MATCH - 1);
            Assert.True(Divisions.IsCurrentLevelLastOfTournament());
            Divisions.SelectDivision(DivisionManager.INDEX_TOURNEMENT - 1);
            Divisions.SelectMatch(DivisionManager.NB_MATCH - 1);
            Assert.False(Divisions.IsTournamentLevel());
            Assert.False(Divisions.IsCurrentLevelLastOfTournament());
        }

        [Fact]
        public void ADivisionOrMatchPastTheTableIsRefused()
        {
            Boot();
            Divisions.SelectDivision(DivisionManager.NB_DIVISION - 1);
            Divisions.SelectMatch(DivisionManager.NB_MATCH - 1);
            Assert.Equal(0, Host.ErrorCount);
            Assert.Throws<IndexOutOfRangeException>(() => Divisions.SelectMatch(DivisionManager.NB_MATCH));
            Assert.Throws<IndexOutOfRangeException>(() => Divisions.SelectDivision(-1));
            Assert.Contains("DivisionManager.SelectMatch : wrong index", Log.ToString());
            Assert.Contains("DivisionManager.GetDivision : wrong index", Log.ToString());
            Assert.Equal(DivisionManager.NB_MATCH - 1, Divisions.MatchIndex);
        }
    }
}
