/*
 * Holds one player's identity and display data (id, sex and hand codes, name, photo URL and
 * social-network id), all assigned together through SetInfos, which the constructor calls.
 */
using UnityEngine;

public class InfosPlayer
{
    public int sIdPlayer;
    public int sSexPlayer;
    public int sHandUse;
    public string sNamePlayer;
    public string sURLPhotoFacebook;
    public Texture2D sTexture;
    public string facebookID;
    public bool isPlace;

    public InfosPlayer(int cIdPlayer, int cSexPlayer, int cHandUse, string cNamePlayer, string cURLPhotoFacebook, string cFacebookID)
    {
        SetInfos(cIdPlayer, cSexPlayer, cHandUse, cNamePlayer, cURLPhotoFacebook, cFacebookID);
    }

    /// <summary>
    /// Overwrites every field except sTexture and isPlace, which keep whatever values they already
    /// had.
    /// </summary>
    public void SetInfos(int cIdPlayer, int cSexPlayer, int cHandUse, string cNamePlayer, string cURLPhotoFacebook, string cFacebookID)
    {
        sIdPlayer = cIdPlayer;
        sSexPlayer = cSexPlayer;
        sHandUse = cHandUse;
        sNamePlayer = cNamePlayer;
        sURLPhotoFacebook = cURLPhotoFacebook;
        facebookID = cFacebookID;
    }
}
