// Two players on one device: the prefabs of the court/track selection (its cards in a scroll list with dots) and of
// the corner selection (four corners, the two that the HUD has a button for being drop targets, and each player's
// marker).
using UnityEngine;

namespace Player
{
    public static class Multi
    {
        const string TrackCardPath = "UI/TrackCard";

        public static void Register()
        {
            Host.RegisterPrefab(TrackCardPath, TrackCardPrefab);
            Build.RegisterScreen(ApplicationConfig.SCREEN.SelectRaceScreen, SelectRace);
            Build.RegisterScreen(ApplicationConfig.SCREEN.CornerSelectScreen, CornerSelect);
        }

        static GameObject TrackCardPrefab()
        {
            GameObject root = new GameObject("TrackCard");
            TrackCard card = root.AddComponent<TrackCard>();
            Build.Button(root, "", card, "OnClick");
            card.m_StyleSheet = root.AddComponent<StyleSheet>();
            card.m_TrackIcon = Build.Add<PackedSprite>(root, "TrackIcon");
            card.m_GameIcon = Build.Add<PackedSprite>(root, "GameIcon");
            card.m_SelectedBg = Build.Add<PackedSprite>(root, "Selected");
            card.m_TrackName = Build.Text(root, "Name");
            card.m_Lock = Build.Child(root, "Lock");
            return root;
        }

        static GameObject SelectRace()
        {
            SelectRaceScreen screen = Build.Screen<SelectRaceScreen>("SelectRaceScreen");
            GameObject root = screen.gameObject;
            screen.m_TrackCardPrefab = (GameObject)Resources.Load(TrackCardPath);
            screen.m_Title = Build.Text(root, "Content/Title");
            screen.m_ScrollList = Build.Add<UIScrollListWithDots>(root, "Content/Cards");
            screen.m_ScrollList.m_Dots = new PackedSprite[3];
            for (int i = 0; i < 3; i++) screen.m_ScrollList.m_Dots[i] = Build.Add<PackedSprite>(root, "Content/Dots/" + i);
            screen.m_TennisCourtIds = new[] { "id_SRS_Court1", "id_SRS_Court2", "id_SRS_Court3" };
            screen.m_JetskiTrackIds = new[] { "id_SRS_Track1", "id_SRS_Track2", "id_SRS_Track3" };
            Build.Button(root, "Content/Previous", screen.m_ScrollList, "OnClick_Previous");
            Build.Button(root, "Content/Next", screen.m_ScrollList, "OnClick_Next");
            Build.Button(root, "Content/Back", screen, "OnClick_Back");
            return root;
        }

        static GameObject CornerSelect()
        {
            CornerSelectScreen screen = Build.Screen<CornerSelectScreen>("CornerSelectScreen");
            GameObject root = screen.gameObject;
            screen.m_Corners = Build.Child(root, "Content/Corners");
            string[] corners = { "CornerUpperRight", "CornerLowerRight", "CornerLowerLeft", "CornerUpperLeft" };
            for (int i = 0; i < corners.Length; i++)
            {
                UIButton corner = Build.Add<UIButton>(screen.m_Corners, corners[i]);
                corner.transform.localPosition = new Vector3(i < 2 ? 5f : -5f, (i == 0 || i == 3) ? 3f : -3f, 0f);
                if (System.Enum.IsDefined(typeof(HUDGenericGame.Corner), i)) corner.gameObject.AddComponent<BoxCollider>();
            }
            screen.m_Buttons = Build.Child(root, "Content/Buttons");
            Build.Add<UIButton>(screen.m_Buttons, "P1Button").transform.localPosition = new Vector3(-1f, 0f, 0f);
            Build.Add<UIButton>(screen.m_Buttons, "P2Button").transform.localPosition = new Vector3(1f, 0f, 0f);
            Build.Button(root, "Content/Back", screen, "OnBtnBackTap");
            Build.Button(root, "Content/Confirm", screen, "OnBtnConfirmTap");
            return root;
        }
    }
}
