/*
 * Static values shared across scenes, loaded from PlayerPrefs in Start with the key strings
 * declared here: the diamond total, the jump force (default 5.5) and the skin number (default 43).
 */
using UnityEngine;

public class StaticVarible : MonoBehaviour {


    public static readonly string DIAMOND = "Diamond";
    public static readonly string PLAYERSKINNO ="player Skin No";
    public static readonly string JUMPFORCESTRING = "Jumpforce";


    public static int SCORE;
    public static int TOTALDIAMONDS;
    public static float JUMPFORCE;
    public static int SKINNO;

    void Start()
    {
        TOTALDIAMONDS = PlayerPrefs.GetInt(DIAMOND,0);
        JUMPFORCE = PlayerPrefs.GetFloat(JUMPFORCESTRING,5.5f);
        SKINNO = PlayerPrefs.GetInt(PLAYERSKINNO,43);
    }
}
