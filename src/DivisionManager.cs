/*
 * Tracks which division and match the player has chosen, as a singleton reached through Instance.
 * m_DivisionsArray is filled in the Inspector, since Division is serializable. SelectDivision
 * stores a division and resets the match to its first entry. SelectMatch picks within the
 * currently selected division, so a division must be chosen before a match. Awake selects division
 * 0 and match 0, so the selection properties are set from the start.
 */
using UnityEngine;

public class DivisionManager : BaseManager 
{
    [System.Serializable]
    public class Division
    {
        public string m_NameLocId = "id_RS_Division";
        public Match[] m_Matchs;

        public Division()
        {
            // Pre-sizes the array to NB_MATCH null slots; data serialized from the Inspector
            // replaces it.
            m_Matchs = new Match[NB_MATCH];
        }
    }

    // constants
    public const int NB_DIVISION = 7;
    public const int NB_MATCH = 5;
    public const int NB_STANDARD_DIVISION = 5;
    /// <summary>
    /// Standard divisions take indices 0 to 4, so the tournament and multiplayer entries sit right
    /// after them in m_DivisionsArray.
    /// </summary>
    public const int INDEX_TOURNEMENT = 5;
    public const int INDEX_MULTIJOUEUR = 6;

    // attributes
    public Division[] m_DivisionsArray;

    private int m_DivisionIndex;
    private int m_MatchIndex;
    private Match m_SelectedMatch;
    private Division m_SelectedDivision;

    static DivisionManager m_Instance = null;

    public Match SelectedMatch { get { return m_SelectedMatch; } }
    public Division SelectedDivision { get { return m_SelectedDivision; } }
    public int DivisionIndex { get { return m_DivisionIndex; } }
    public int MatchIndex { get { return m_MatchIndex; } }

    static public DivisionManager Instance { get { return m_Instance; } }


    //--------------------------------------------------------------------------
    protected override void Awake()
    {
        base.Awake();

        // Sanity checking.
        if (m_Instance == null)
        {
            m_Instance = this;
        }
        else
        {
            Destroy(this);
        }

        SelectDivision(0);
        SelectMatch(0);
    }

    //--------------------------------------------------------------------------
    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
    //--------------------------------------------------------------------------
    public Division SelectDivision(int i_DivisionIndex)
    {
        DRAVATRODebug.AssertFail(i_DivisionIndex >= 0 && i_DivisionIndex < m_DivisionsArray.Length, "DivisionManager.GetDivision : wrong index");
        m_SelectedDivision = m_DivisionsArray[i_DivisionIndex];
        // Resets to the first match so no match from the previous division is kept. This works
        // before m_DivisionIndex is updated because SelectMatch reads only m_SelectedDivision.
        SelectMatch(0);
        m_DivisionIndex = i_DivisionIndex;
        return m_SelectedDivision;
    }
    //--------------------------------------------------------------------------
    public Match SelectMatch(int i_MatchNum)
    {
        DRAVATRODebug.AssertFail(m_SelectedDivision != null, "DivisionManager.SelectMatch : Use GetDivision first");
        DRAVATRODebug.AssertFail(i_MatchNum >= 0 && i_MatchNum < m_SelectedDivision.m_Matchs.Length, "DivisionManager.SelectMatch : wrong index");
        m_SelectedMatch = m_SelectedDivision.m_Matchs[i_MatchNum];

        m_MatchIndex = i_MatchNum;
        return m_SelectedMatch;
    }

    public bool IsTournamentLevel()
    {
        return DivisionIndex == INDEX_TOURNEMENT;
    }

    public bool IsCurrentLevelLastOfTournament()
    {
        // With five matches, this is true only when DivisionIndex is 5 and MatchIndex is 4.
        return (DivisionIndex == INDEX_TOURNEMENT) && (MatchIndex == m_DivisionsArray[DivisionIndex].m_Matchs.Length - 1);
    }

    public bool IsCurrentLevelLastMatchOfHisDivision()
    {
        return MatchIndex == m_DivisionsArray[DivisionIndex].m_Matchs.Length - 1;
    }
}
