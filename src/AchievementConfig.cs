using UnityEngine;
using System;

/// <summary>
/// What the achievement system names: the kinds of achievement, their groups, the items the game counts and the
/// comparisons of a count with its objective, with the parsers of the names the config files hold.
/// </summary>
public static class AchievementConfig
{
    #region Enums

    public enum TYPE
    {
        LEVEL_COMPLETION,
        QUANTITY_BASED
    }

    public enum GROUP
    {
        GENERAL,
        TENNIS,
        JETSKI
    }

    public enum ITEM
    {
        COINS,
        FACEBOOK,
        TRAINING,
        AMATEUR,
        SEMIPRO,
        PRO,
        ALLSTAR,
        TENNIS_ACES,
        TENNIS_ALLAROUND,
        TENNIS_DIVISION,
        TENNIS_PERFECTION,
        TENNIS_TOURNAMENT,
        JETSKI_ALLAROUND,
        JETSKI_DIVISION,
        JETSKI_MASTER,
        JETSKI_PRACTICE
    }

    public enum OBJECTIVE
    {
        EQUAL,
        LESS,
        MORE,
        EQUAL_LESS,
        EQUAL_MORE
    }
    #endregion Enums

    #region Parsers

    public static TYPE GetTypeEnumFromString(string i_Value)
    {
        return Parse<TYPE>(i_Value);
    }

    public static GROUP GetGroupEnumFromString(string i_Value)
    {
        return Parse<GROUP>(i_Value);
    }

    public static ITEM GetItemEnumFromString(string i_Value)
    {
        return Parse<ITEM>(i_Value);
    }

    public static OBJECTIVE GetObjectiveEnumFromString(string i_Value)
    {
        return Parse<OBJECTIVE>(i_Value);
    }

    /// <summary>
    /// The value of that name; an unknown name is reported and gives -1, which is none of the values.
    /// </summary>
    static T Parse<T>(string i_Value) where T : struct
    {
        T l_Value;
        if (Enum.TryParse(i_Value, out l_Value) && Enum.IsDefined(typeof(T), l_Value))
        {
            return l_Value;
        }

        Debug.LogError("Unknown achievement " + typeof(T).Name + ": " + i_Value);
        return (T)Enum.ToObject(typeof(T), -1);
    }
    #endregion Parsers
}
