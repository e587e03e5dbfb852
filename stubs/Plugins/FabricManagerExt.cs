// Stand-in for the game's wrapper around the Fabric audio middleware (Tazman-Audio): no sound is played; it keeps
// the loaded bank, the music playing and the mute flag of each sound type, and logs each sound event posted.
using System.Collections.Generic;
using UnityEngine;

public class FabricManagerExt : MonoBehaviour
{
    public enum Group { UI_GROUP, TENNIS_GAME_GROUP, JETSKI_GAME_GROUP }

    public enum SoundEvent
    {
        NONE, BtnClic, ambiance_ocean, ball_bounce, ball_let, ball_net, ball_out, ball_racket, ball_smash, jet_game,
        jet_idle, music_result, music_ui, obs_jet_countdown, obs_jet_go, obs_jet_popup_in, obs_jet_popup_out,
        obs_mb_charge, player_step, ten_crowd, ten_crowd_reaction_bad, ten_crowd_reaction_good, ten_power_use,
        ten_shatter_bounce, ten_shatter_use, ten_speed_use, ten_start, ui_levelup_in, ui_levelup_out
    }

    public enum SoundType { music, sfx, voice }

    public static FabricManagerExt Instance { get; private set; }

    public Behaviour m_AudioListener;

    readonly HashSet<SoundType> m_Muted = new HashSet<SoundType>();
    public Group LoadedBank { get; private set; }
    public SoundEvent Music { get; private set; }

    void Awake() { Instance = this; }

    public void LoadBank(Group i_Group)
    {
        LoadedBank = i_Group;
        Debug.Log("Fabric: load bank " + i_Group);
    }

    // The two flags of the studio's call are not known; the bank changes either way.
    public void ChangeBank(Group i_Group, bool i_Flag1, bool i_Flag2)
    {
        LoadedBank = i_Group;
        Debug.Log("Fabric: change bank to " + i_Group);
    }

    public void MuteByType(SoundType i_Type, bool i_Mute)
    {
        if (i_Mute) m_Muted.Add(i_Type);
        else m_Muted.Remove(i_Type);
        Debug.Log("Fabric: " + i_Type + (i_Mute ? " muted" : " unmuted"));
    }

    // NONE stops the music.
    public void PlayMusic(SoundEvent i_Event, bool i_Flag)
    {
        Music = i_Event;
        Debug.Log("Fabric: music " + i_Event);
    }

    public void PlaySFX_2D(SoundEvent i_Event) { Debug.Log("Fabric: sfx " + i_Event); }

    public void PlaySFX_3D(SoundEvent i_Event, GameObject i_Source) { Debug.Log("Fabric: sfx " + i_Event + " at " + i_Source.name); }

    // A one-shot stinger, then the next music.
    public void PlayStinger(SoundEvent i_Event, SoundEvent i_Next)
    {
        Music = i_Next;
        Debug.Log("Fabric: stinger " + i_Event + ", then music " + i_Next);
    }
}

// Fabric's utility namespace: the game names it (using Fabric.Misc;) but uses nothing from it.
namespace Fabric.Misc
{
    static class Unused { }
}
