// Stand-in for M2H's Localization package (Language, LanguageCode, LocalizedAsset) and for the studio's
// LocalizedSpriteText: Language.Get answers from the game's English sheet, Resources "Languages/EN_0" (XML whose
// root's children are entries with a "name" attribute and the text as content).
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;

public enum LanguageCode
{
    N, AA, AB, AF, AM, AR, AS, AY, AZ, BA, BE, BG, BH, BI, BN, BO, BR, CA, CO, CS, CY, DA, DE, DZ, EL, EN, EO,
    ES, ET, EU, FA, FI, FJ, FO, FR, FY, GA, GD, GL, GN, GU, HA, HI, HE, HR, HU, HY, IA, ID, IE, IK, IN, IS, IT,
    IU, IW, JA, JI, JW, KA, KK, KL, KM, KN, KO, KS, KU, KY, LA, LN, LO, LT, LV, MG, MI, MK, ML, MN, MO, MR, MS,
    MT, MY, NA, NE, NL, NO, OC, OM, OR, PA, PL, PS, PT, QU, RM, RN, RO, RU, RW, SA, SD, SG, SH, SI, SK, SL, SM,
    SN, SO, SQ, SR, SS, ST, SU, SV, SW, TA, TE, TG, TH, TI, TK, TL, TN, TO, TR, TS, TT, TW, UG, UK, UR, UZ, VI,
    VO, WO, XH, YI, YO, ZA, ZH, ZU
}

public static class Language
{
    static Dictionary<string, string> s_Entries;

    public static string Get(string key)
    {
        if (s_Entries == null)
        {
            s_Entries = new Dictionary<string, string>();
            TextAsset sheet = Resources.Load("Languages/EN_0") as TextAsset;
            if (sheet != null)
                foreach (XElement entry in XDocument.Parse(sheet.text).Root.Elements())
                    s_Entries[(string)entry.Attribute("name")] = entry.Value;
        }
        string text;
        return s_Entries.TryGetValue(key, out text) ? text : "MISSING LANG:" + key;
    }
}

public class LocalizedAsset : MonoBehaviour
{
    public string m_LocalizedID = "";
    public Object m_LocalizeTarget;
}

namespace SpriteTextLocalizator
{
    public class LocalizedSpriteText : SpriteText { }
}
