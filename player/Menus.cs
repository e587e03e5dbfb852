// The prefabs of the menus: screens, popups and the fade transition, with only the children and inspector
// values their scripts look up or read.
using UnityEngine;

namespace Player
{
    public static class Menus
    {
        public static void Register()
        {
            Build.RegisterScreen(ApplicationConfig.SCREEN.MainMenuScreen, MainMenu);
            Build.RegisterScreen(ApplicationConfig.SCREEN.CreditScreen, Credits);
            Build.RegisterScreen(ApplicationConfig.SCREEN.TutorialScreen, Tutorial);
            Host.RegisterPrefab(ApplicationConfig.TRANSITION_PATH + ApplicationConfig.TRANSITION.FadeTransition, Fade);
            Build.RegisterPopup(ApplicationConfig.POPUP.OneButtonPopup, OneButton);
            Build.RegisterPopup(ApplicationConfig.POPUP.TwoButtonPopup, TwoButton);
        }

        static GameObject MainMenu()
        {
            MainMenuScreen screen = Build.Screen<MainMenuScreen>("MainMenuScreen");
            GameObject root = screen.gameObject;
            Build.Button(root, "Content/Play", screen, "OnClick_Play");
            screen.m_PlayText = Build.Text(root, "Content/Play/Text");
            Build.Button(root, "Content/Credits", screen, "OnClick_Credits");
            screen.m_CreditsText = Build.Text(root, "Content/Credits/Text");
            Build.Button(root, "Content/SportsCenter", screen, "OnClick_SportsCenter");
            screen.m_SportsCenterText = Build.Text(root, "Content/SportsCenter/Text");
            Build.Button(root, "Content/Shop", screen, "OnClick_Shop");
            screen.m_ShopText = Build.Text(root, "Content/Shop/Text");
            Profile.BottomBar(root);
            return root;
        }

        static GameObject Credits()
        {
            CreditScreen screen = Build.Screen<CreditScreen>("CreditScreen");
            GameObject root = screen.gameObject;
            screen.m_DravatroCredit = CreditPage(root, "Content/DravatroCredits", "id_Credits_Dravatro",
                "id_Credits_Programming", "id_Credits_Design", "id_Credits_Art");
            screen.m_GaltanoCredit = CreditPage(root, "Content/GaldavoCredits", "id_Credits_Galdavo",
                "id_Credits_Sound", "id_Credits_Thanks");
            CreditUrl url = Build.Add<CreditUrl>(screen.m_GaltanoCredit, "Url");
            url.gameObject.AddComponent<LocalizedAsset>();
            url.m_LocalizationID = "id_Credits_Url";
            url.m_url = "http://www.galdavo.com";
            url.m_textLoc = Build.Text(url.gameObject, "Text");
            UIButton link = url.gameObject.AddComponent<UIButton>();
            // The link's two action slots get the URL; the tap opens it.
            link.actionInfo = new[] { new UIButton.ActionInfo { script = url, method = "OnUrlClick" }, new UIButton.ActionInfo() };
            link.actionInfo[0].sArgument = link.actionInfo[1].sArgument = url.m_url;
            screen.m_DravatroNext = Build.Button(root, "Content/DravatroNext", screen, "OnClick_Next").gameObject;
            screen.m_GaltanoNext = Build.Button(root, "Content/GaldavoNext", screen, "OnClick_Next").gameObject;
            Build.Button(root, "Content/Back", screen, "Button_Back_OnClick");
            return root;
        }

        // A page of the rolling credits: a group titled by its id, with a text item per id.
        static GameObject CreditPage(GameObject root, string path, string groupId, params string[] itemIds)
        {
            GameObject page = Build.Child(root, path);
            CreditManager manager = page.AddComponent<CreditManager>();
            CreditGroup group = Build.Add<CreditGroup>(page, "Group");
            group.m_LocalizationID = groupId;
            group.gameObject.AddComponent<SpriteText>();
            group.gameObject.AddComponent<LocalizedAsset>();
            foreach (string id in itemIds)
            {
                CreditText item = Build.Add<CreditText>(group.gameObject, id);
                item.m_LocalizationID = id;
                item.gameObject.AddComponent<SpriteText>();
                item.gameObject.AddComponent<LocalizedAsset>();
                group.m_GroupItems.Add(item.gameObject);
            }
            return page;
        }

        static GameObject Tutorial()
        {
            TutorialScreen screen = Build.Screen<TutorialScreen>("TutorialScreen");
            Build.Button(screen.gameObject, "Content/Start", screen, "ButtonHandler_Start");
            return screen.gameObject;
        }

        static GameObject Fade()
        {
            FadeTransition transition = Build.Screen<FadeTransition>("FadeTransition");
            transition.gameObject.AddComponent<ControlTween>();
            Build.Add<MeshRenderer>(transition.gameObject, "Content/Background");
            return transition.gameObject;
        }

        static GameObject OneButton()
        {
            OneButtonPopup popup = Build.Screen<OneButtonPopup>("OneButtonPopup");
            GameObject root = popup.gameObject;
            popup.m_Title = Build.Text(root, "Content/Title");
            popup.m_Message = Build.Text(root, "Content/Message");
            Build.Button(root, "Content/Button", popup, "OnButton");
            popup.m_ButtonText = Build.Text(root, "Content/Button/Text");
            return root;
        }

        static GameObject TwoButton()
        {
            TwoButtonPopup popup = Build.Screen<TwoButtonPopup>("TwoButtonPopup");
            GameObject root = popup.gameObject;
            popup.m_Title = Build.Text(root, "Content/Title");
            popup.m_Message = Build.Text(root, "Content/Message");
            Build.Button(root, "Content/Button1", popup, "OnButton1");
            popup.m_Button1Text = Build.Text(root, "Content/Button1/Text");
            Build.Button(root, "Content/Button2", popup, "OnButton2");
            popup.m_Button2Text = Build.Text(root, "Content/Button2/Text");
            return root;
        }
    }
}
