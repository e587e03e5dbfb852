// The way into a match, and the shop: the play screen's sport tiles, the division screen with its match cards, the
// perk selection popup and the shop's perk and coin pack panels, with only the children and inspector values their
// scripts look up or read.
using UnityEngine;

namespace Player
{
    public static class Play
    {
        // The coin packs the shop sells and the coins each gives, as the shop's inspector held them.
        static readonly PurchaseManager.PurchaseSkus[] s_Packs = { PurchaseManager.PurchaseSkus.freecoins,
            PurchaseManager.PurchaseSkus.coins1000, PurchaseManager.PurchaseSkus.coins5000, PurchaseManager.PurchaseSkus.coins12000 };
        static readonly int[] s_PackCoins = { 0, 1000, 5000, 12000 };

        public static void Register()
        {
            Build.RegisterScreen(ApplicationConfig.SCREEN.PlayScreen, Sports);
            Build.RegisterScreen(ApplicationConfig.SCREEN.DivisionScreen, Divisions);
            Build.RegisterPopup(ApplicationConfig.POPUP.PerkSelectionPopup, PerkSelection);
            Build.RegisterScreen(ApplicationConfig.SCREEN.ShoppingScreen, Shop);
        }

        static GameObject Sports()
        {
            PlayScreen screen = Build.Screen<PlayScreen>("PlayScreen");
            GameObject root = screen.gameObject;
            screen.m_SportPanels = new[] { Sport(root, GameplayManager.Game.Tennis), Sport(root, GameplayManager.Game.JetSki) };
            Build.Button(root, "Content/Back", screen, "OnClick_Back");
            Profile.BottomBar(root);
            return root;
        }

        static SportPanelItem Sport(GameObject root, GameplayManager.Game game)
        {
            SportPanelItem tile = Build.Add<SportPanelItem>(root, "Content/" + game);
            tile.m_StyleSheet = tile.gameObject.AddComponent<StyleSheet>();
            tile.m_Game = game;
            tile.m_Single = Build.Button(tile.gameObject, game + "Single", tile, "OnSingleButton");
            tile.m_Multi = Build.Button(tile.gameObject, game + "Multi", tile, "OnMultiButton");
            return tile;
        }

        static GameObject Divisions()
        {
            DivisionScreen screen = Build.Screen<DivisionScreen>("DivisionScreen");
            GameObject root = screen.gameObject;
            DivisionHandler handler = Build.Add<DivisionHandler>(root, "Content/Divisions");
            handler.m_Title = Build.Text(handler.gameObject, "Title");
            handler.m_RadioButtons = new UIRadioBtn[DivisionManager.INDEX_TOURNEMENT + 1];
            for (int i = 0; i < handler.m_RadioButtons.Length; i++)
            {
                UIRadioBtn radio = Build.Add<UIRadioBtn>(handler.gameObject, "Radios/Division" + (i + 1));
                radio.scriptWithMethodToInvoke = screen;
                radio.methodToInvoke = "OnClick_Division";
                handler.m_RadioButtons[i] = radio;
            }
            screen.m_DivisionHandler = handler;
            DivisionPanel panel = Build.Add<DivisionPanel>(root, "Content/Matches");
            panel.m_StyleSheet = panel.gameObject.AddComponent<StyleSheet>();
            panel.m_MatchItems = new DivisionPanelItem[DivisionManager.NB_MATCH];
            for (int i = 0; i < panel.m_MatchItems.Length; i++) panel.m_MatchItems[i] = MatchCard(panel.gameObject, "Match" + (i + 1));
            screen.m_DivisionPanel = panel;
            Build.Button(root, "Content/Back", screen, "OnClick_Back");
            Profile.BottomBar(root);
            return root;
        }

        // A match's card: the button, its title, the game's and the opponents' icons, the lock, the check and the
        // tennis opponent's skill bars.
        static DivisionPanelItem MatchCard(GameObject parent, string name)
        {
            DivisionPanelItem card = Build.Add<DivisionPanelItem>(parent, name);
            GameObject go = card.gameObject;
            card.m_Button = Build.Button(parent, name, card, "OnButtonClick");
            card.m_Title = Build.Text(go, "Title");
            card.m_GameIcon = Build.Add<PackedSprite>(go, "GameIcon");
            card.m_OpponentTennisIcon = Build.Add<PackedSprite>(go, "Opponent");
            card.m_OpponentTennisIcon.gameObject.SetActive(false);
            card.m_OpponentJetskiIcon = new PackedSprite[3];
            for (int i = 0; i < 3; i++)
            {
                card.m_OpponentJetskiIcon[i] = Build.Add<PackedSprite>(go, "Racer" + (i + 1));
                card.m_OpponentJetskiIcon[i].gameObject.SetActive(false);
            }
            card.m_LockGameObj = Build.Child(go, "Lock");
            card.m_CheckGameObj = Build.Child(go, "Check");
            card.m_Skills = Build.Child(go, "Skills");
            foreach (string bar in new[] { "11_Strength", "12_Dexterity", "13_Speed" }) Build.Add<PackedSprite>(card.m_Skills, bar);
            return card;
        }

        static GameObject PerkSelection()
        {
            PerkSelectionPopup popup = Build.Screen<PerkSelectionPopup>("PerkSelectionPopup");
            GameObject root = popup.gameObject;
            popup.m_Panels = new PerkSelectionPanel[System.Enum.GetValues(typeof(PlayerManager.Perks)).Length - 1];
            for (int i = 0; i < popup.m_Panels.Length; i++)
            {
                string path = "Content/Perks/" + (PlayerManager.Perks)(i + 1);
                PerkSelectionPanel panel = Build.Add<PerkSelectionPanel>(root, path);
                Build.Button(root, path, panel, "OnClickPerk");
                panel.m_PerkTitle = Build.Text(panel.gameObject, "Title");
                panel.m_PerkIcon = Build.Add<PackedSprite>(panel.gameObject, "Icon");
                panel.m_PerkCount = Build.Text(panel.gameObject, "Count");
                panel.m_Cost = Build.Text(panel.gameObject, "Cost");
                panel.m_CoinIcon = Build.Add<PackedSprite>(panel.gameObject, "Cost/Coin");
                popup.m_Panels[i] = panel;
            }
            Build.Button(root, "Content/Play", popup, "OnClick_Play");
            Build.Button(root, "Content/Close", popup, "OnClick_Close");
            return root;
        }

        static GameObject Shop()
        {
            ShoppingScreen screen = Build.Screen<ShoppingScreen>("ShoppingScreen");
            GameObject root = screen.gameObject;
            GameObject perks = Build.Child(root, "Content/Perks"), premium = Build.Child(root, "Content/Premium");
            screen.m_Panels = new[] { perks, premium };
            for (int i = 0; i < screen.m_Panels.Length; i++)
            {
                UIButton tab = Build.Add<UIButton>(root, "Content/" + screen.m_Panels[i].name + "Tab");
                tab.actionInfo = new[] { new UIButton.ActionInfo { script = screen, method = "ShowPanel", sArgument = i.ToString() } };
            }
            screen.m_PerkPanels = new ShopPanel[System.Enum.GetValues(typeof(PlayerManager.Perks)).Length - 1];
            for (int i = 0; i < screen.m_PerkPanels.Length; i++)
            {
                string name = ((PlayerManager.Perks)(i + 1)).ToString();
                ShopPanel panel = Build.Add<ShopPanel>(perks, name);
                panel.m_BuyButton = Build.Button(perks, name, panel, "OnClickBuyPerk");
                panel.m_PerkTitle = Build.Text(panel.gameObject, "Title");
                panel.m_PerkDescription = Build.Text(panel.gameObject, "Description");
                panel.m_PerkIcon = Build.Add<PackedSprite>(panel.gameObject, "Icon");
                panel.m_PerkCount = Build.Text(panel.gameObject, "Count");
                panel.m_Cost = Build.Text(panel.gameObject, "Cost");
                screen.m_PerkPanels[i] = panel;
            }
            for (int i = 0; i < s_Packs.Length; i++)
            {
                ShopPanel pack = Build.Add<ShopPanel>(premium, s_Packs[i].ToString());
                pack.m_BuyButton = Build.Button(premium, pack.name, pack, "OnClickBuyCoins");
                pack.m_Sku = s_Packs[i];
                pack.m_Coins = s_PackCoins[i];
                pack.m_Price = Build.Text(pack.gameObject, "Price");
            }
            Build.Button(root, "Content/Back", screen, "OnClick_Back");
            Profile.BottomBar(root);
            return root;
        }
    }
}
