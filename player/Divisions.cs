// The division table the first scene's DivisionManager held: 7 divisions of 5 matches (5 standard divisions, the
// tournament, two players), each match with its tennis opponent and its jet-ski racers, harder division by division.
using UnityEngine;

namespace Player
{
    public static class Divisions
    {
        public static void AddToBoot(GameObject managers)
        {
            DivisionManager divisions = managers.AddComponent<DivisionManager>();
            divisions.m_DivisionsArray = new DivisionManager.Division[DivisionManager.NB_DIVISION];
            for (int d = 0; d < DivisionManager.NB_DIVISION; d++)
            {
                DivisionManager.Division division = new DivisionManager.Division();
                for (int m = 0; m < DivisionManager.NB_MATCH; m++)
                {
                    float level = Mathf.Min(1f, (d * DivisionManager.NB_MATCH + m) / 30f);
                    Match match = new Match();
                    match.Tennis.m_Scene = ApplicationConfig.SCENE_TO_LOAD.Level_OneButtonTennis;
                    match.Tennis.OpponentSetting = Opponent(d + m, level);
                    match.Tennis.m_WinCoins = 100 + 50 * d;
                    match.Tennis.m_OpponentAceChance = 5f + 10f * level;
                    match.Tennis.m_OpponentMaxShot = 4 + (int)(10 * level);
                    match.Jetsky.m_WinCoins = 100 + 50 * d;
                    match.Jetsky.m_Scene = ApplicationConfig.SCENE_TO_LOAD.Level_OneButtonRacing;
                    match.Jetsky.OpponentSetting = new[] { Opponent(d + m + 1, level), Opponent(d + m + 2, level * 0.9f), Opponent(d + m + 3, level * 0.8f) };
                    division.m_Matchs[m] = match;
                }
                divisions.m_DivisionsArray[d] = division;
            }
        }

        static MatchOpponentSetting Opponent(int i, float level)
        {
            int opponents = (int)Character.CharacterVisual.count - (int)Character.CharacterVisual.OppBoy1;
            return new MatchOpponentSetting
            {
                m_OpponentsVisual = Character.CharacterVisual.OppBoy1 + i % opponents,
                m_Strength = 0.2f + 0.8f * level, m_Speed = 0.2f + 0.7f * level, m_Dexterity = 0.1f + 0.9f * level
            };
        }
    }
}
