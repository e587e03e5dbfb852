/*
 * Serializable settings for one tennis match: the scene to load, the opponent's visual with its
 * strength, speed and dexterity, the coin rewards, and the tuning values for the opponent's play.
 */
using System;
using UnityEngine;

[Serializable]
public class MatchOpponentSetting
{
    public Character.CharacterVisual    m_OpponentsVisual;

    /// <summary>
    /// Each stat stays 0 unless it is set in the Inspector.
    /// </summary>
    public float m_Strength      = 0 ; 
    public float m_Speed         = 0 ; 
    public float m_Dexterity     = 0 ; 
}

[Serializable]
public class TennisMatchSetting
{
    public ApplicationConfig.SCENE_TO_LOAD  m_Scene ;
    public MatchOpponentSetting OpponentSetting ;

    public int m_WinCoins = 100 ;
    public int m_FirstTimeWin = 50 ;

    public float  m_OpponentPerfectHitChance = 100.0f    ;
    public float  m_OpponentAceChance        = 10.0f     ;
    public float  m_OpponentLobChance        = 75.0f     ;
    public float  m_OpponentLateHitTime      = 1.0f      ;
    public int    m_OpponentMaxShot          = 10        ;
    public float  m_OpponentMaxShotMissPerc  = 10.0f     ;
}
