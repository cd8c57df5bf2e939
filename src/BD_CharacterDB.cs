/*
 * Serializable entry for one character holding its prefab, its unlock state and a final-score
 * unlock threshold; the unlocked flag is saved in player prefs under a key built from the name.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BD_CharacterDB
{
    [SerializeField]
    public string name;
    public BD_Character characterPrefab;
    public bool unlocked;
    public bool defaultUnlocked;
    public enum CHAR_UNLOCK_CONDITION
    {
        final_score
    }
    public CHAR_UNLOCK_CONDITION unlock_condition;
    public float unlock_value;

    public void setUnlock(bool unlock)
    {
        unlocked = unlock;
        // The key depends on name, so two entries with the same name share one saved flag.
        PlayerPrefsX.SetBool("BD_CHAR_UNLOCK_" + name, unlocked);
    }

    public void loadUnlocked()
    {
        unlocked = PlayerPrefsX.GetBool("BD_CHAR_UNLOCK_" + name, false);
        // Default-unlocked entries are saved as unlocked again on every load.
        if (defaultUnlocked) {
            setUnlock(true);
        }
    }

    public IEnumerator checkUnlock(CHAR_UNLOCK_CONDITION condition, float value)
    {
        yield return null;
    }
}
