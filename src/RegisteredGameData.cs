/*
 * Bundles an identifier with the load, save and reset callbacks for one piece of game data. The id
 * is given either as a string or as a ProfileManager.ManagerId converted with ToString.
 */
using UnityEngine;
using System.IO;

public class RegisteredGameData
{
    public string managerId;
    public Callback<BinaryReader> m_loadFunction;
    public Callback<BinaryWriter> m_saveFunction;
    public Callback m_resetFunction;

    public RegisteredGameData(string id, Callback<BinaryReader> load, Callback<BinaryWriter> save, Callback reset)
    {
        // The checks form an else-if chain, so only the first null callback among load, save and
        // reset is warned about, and the nulls are still stored.
        if (load == null)
        {
            Debug.LogWarning("Load callback is null!");
        }
        else if (save == null)
        {
            Debug.LogWarning("Save callback is null!");
        }
        else if (reset == null)
        {
            Debug.LogWarning("Reset callback is null!");
        }

        managerId = id;
        m_loadFunction = load;
        m_saveFunction = save;
        m_resetFunction = reset;
    }

    /// <summary>
    /// Leaves every field null.
    /// </summary>
    public RegisteredGameData()
    {
    }

    public RegisteredGameData(ProfileManager.ManagerId id, Callback<BinaryReader> load, Callback<BinaryWriter> save, Callback reset)
    {
        if (load == null)
        {
            Debug.LogWarning("Load callback is null!");
        }
        else if (save == null)
        {
            Debug.LogWarning("Save callback is null!");
        }
        else if (reset == null)
        {
            Debug.LogWarning("Reset callback is null!");
        }

        managerId = id.ToString();
        m_loadFunction = load;
        m_saveFunction = save;
        m_resetFunction = reset;
    }
}
