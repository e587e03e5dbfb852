using UnityEngine;
using System.Collections.Generic;
using System.IO;
using DravatroSerialization;

/// <summary>
/// Holds the achievements loaded through its config source, hands them what the game notifies, reports the
/// unlocked ones to Google Play and keeps their state in the player's profile.
/// </summary>
public class AchievementManager : MonoBehaviour
{
    #region Variables

    static AchievementManager m_Instance;

    /// <summary>
    /// Where the achievements are configured.
    /// </summary>
    public BaseAchievementConfig m_AchievementConfig;

    /// <summary>
    /// The names and descriptions of the achievements are localization keys.
    /// </summary>
    public bool m_UseLocalization = true;

    List<BaseAchievement> m_Achievements = new List<BaseAchievement>();
    #endregion Variables

    public static AchievementManager Instance
    {
        get { return m_Instance; }
    }

    #region Unity

    void Awake()
    {
        m_Instance = this;
    }

    void Start()
    {
        ProfileManager.Instance.Register(
            new RegisteredGameData(ProfileManager.ManagerId.Achievements,
            new Callback<BinaryReader>(LoadData),
            new Callback<BinaryWriter>(SaveData),
            new Callback(ResetData)),
            ProfileManager.GlobalFiles.GlobalFile);
    }

    void OnDestroy()
    {
        if (m_Instance == this)
        {
            m_Instance = null;
        }
    }
    #endregion Unity

    #region Achievements

    /// <summary>
    /// Hands the struct to the locked achievements of that type and group.
    /// </summary>
    public void Notify(AchievementConfig.TYPE i_Type, AchievementConfig.GROUP i_Group, BaseAchievementStruct i_Struct)
    {
        foreach (BaseAchievement l_Achievement in m_Achievements)
        {
            if (l_Achievement.Unlocked == false && l_Achievement.Type == i_Type && l_Achievement.Group == i_Group)
            {
                l_Achievement.Notify(i_Struct);
            }
        }
    }

    /// <summary>
    /// Reports the unlock to Google Play; the achievement is reported once Google Play took it.
    /// </summary>
    public void OnAchievementUnlocked(BaseAchievement i_Achievement)
    {
        Debug.Log("Achievement unlocked: " + i_Achievement.Name + " (" + i_Achievement.AchievementStringID + ")");

        if (GooglePlayGameServicesManager.UnlockAchievement(i_Achievement.AchievementStringID))
        {
            i_Achievement.Reported = true;
        }
    }
    #endregion Achievements

    #region Save / Load

    /// <summary>
    /// The achievements as configured, all locked.
    /// </summary>
    public void ResetData()
    {
        m_Achievements = m_AchievementConfig.LoadAchievementsFromConfigSource();
    }

    /// <summary>
    /// Writes the number of achievements, then the state of each in config order after its length in bytes.
    /// </summary>
    public void SaveData(BinaryWriter ao_OutputStream)
    {
        DravatroSerializer<int>.Write(ao_OutputStream, m_Achievements.Count);
        foreach (BaseAchievement l_Achievement in m_Achievements)
        {
            MemoryStream l_State = new MemoryStream();
            l_Achievement.SaveData(new BinaryWriter(l_State));
            DravatroSerializer<int>.Write(ao_OutputStream, (int)l_State.Length);
            ao_OutputStream.Write(l_State.ToArray());
        }
    }

    /// <summary>
    /// Each saved state goes back to the achievement of the id it starts with; one whose achievement is gone is left out.
    /// </summary>
    public void LoadData(BinaryReader ao_InputStream)
    {
        ResetData();

        int l_Count = 0;
        DravatroSerializer<int>.Read(ao_InputStream, ref l_Count);
        for (int i = 0; i < l_Count; i++)
        {
            int l_Length = 0;
            DravatroSerializer<int>.Read(ao_InputStream, ref l_Length);
            BinaryReader l_State = new BinaryReader(new MemoryStream(ao_InputStream.ReadBytes(l_Length)));
            int l_ID = 0;
            DravatroSerializer<int>.Read(l_State, ref l_ID);
            BaseAchievement l_Achievement = m_Achievements.Find(i_Achievement => i_Achievement.AchievementID == l_ID);
            if (l_Achievement != null)
            {
                l_State.BaseStream.Position = 0;
                l_Achievement.LoadData(l_State);
            }
        }
    }
    #endregion Save / Load
}
