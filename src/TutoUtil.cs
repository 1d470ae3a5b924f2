/*
 * Persists which tutorials are cleared, as one EncryptedPlayerPrefs int per en_tutoBoxType stored
 * under "TUTO_" plus the enum name, set to 1 once cleared. Awake deletes every such key when
 * ConfigGame.deletePrefs is set.
 */
using UnityEngine;

public class TutoUtil : MonoBehaviour
{
    readonly int UNCLEAR = 0;
    readonly string TUTOKEY = "TUTO_";
    readonly int CLEAR = 1;
    public en_tutoBoxType radio = en_tutoBoxType.radio;
    public en_tutoBoxType slashGage = en_tutoBoxType.slashGage;
    public en_tutoBoxType quickButton = en_tutoBoxType.quickButton;
    public en_tutoBoxType dragSkillGroup = en_tutoBoxType.dragSkillGroup;
    public en_tutoBoxType touchSkillGroup = en_tutoBoxType.touchSkillGroup;
    public en_tutoBoxType gunnerUpgrade = en_tutoBoxType.gunnerUpgrade;
    public en_tutoBoxType zomieLibrary = en_tutoBoxType.zomieLibrary;
    public en_tutoBoxType zombieWare = en_tutoBoxType.zombieWare;
    public en_tutoBoxType bonusStage = en_tutoBoxType.bonusStage;
    public en_tutoBoxType scratchCard = en_tutoBoxType.scratchCard;

	void Awake () 
    {
	    if(ConfigGame.deletePrefs)
        {
            foreach (en_tutoBoxType type in System.Enum.GetValues(typeof(en_tutoBoxType)))
            {
                EncryptedPlayerPrefs.DeleteKey(TUTOKEY + type.ToString());
            }       
        }
	}

    public void ClearTuto(en_tutoBoxType tutoIndex)
    {
        // Keys use the enum member name, so renaming a member loses its saved state.
        EncryptedPlayerPrefs.SetInt(TUTOKEY+tutoIndex.ToString(), CLEAR);
    }

    /// <summary>
    /// A missing key or a stored 0 reads as not cleared; any other stored value reads as cleared.
    /// </summary>
    public bool IsClearTuto(en_tutoBoxType tutoIndex)
    {
        if(EncryptedPlayerPrefs.HasKey(TUTOKEY+tutoIndex.ToString()))
        {
            int tutoState = EncryptedPlayerPrefs.GetInt(TUTOKEY+tutoIndex.ToString());
            if(tutoState == UNCLEAR)
                return false;
            else return true;
        }
        else return false;
    }

    /// <summary>
    /// True only if every enum value is cleared; the loop stops at the first uncleared one, and an
    /// enum with no values would return false.
    /// </summary>
    public bool IsAllClearTuto()
    {
        bool tmpResult = false;
        foreach (en_tutoBoxType type in System.Enum.GetValues(typeof(en_tutoBoxType)))
        {
            if(!IsClearTuto(type))
            {
                tmpResult = false;
                break;
            }
            else tmpResult = true;
        }

        return tmpResult;
    }
}
