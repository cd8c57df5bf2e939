/*
 * Persists an int that counts only for the current day. The setter saves the value together with
 * today's date string. The first read keeps the stored value only if that date still equals today,
 * and otherwise yields 0.
 */
using UnityEngine;

[System.Serializable]

public class BRANELORDailyPersistentInt
{
    /// <summary>
    /// Current value of the setting, tied to player prefs.
    /// </summary>

    [SerializeField]
    public int m_hval;

    private bool restored = false;

    [SerializeField]
    public string DF_KEY;

    public int val
    {
        get
        {
            // Restore runs once per instance, so a value read before midnight stays as it is for
            // the rest of that instance's life.
            if ( !restored )
            {
                restore();
                restored = true;
            }

            return m_hval;
        }
        set
        {
            m_hval = value;
            EPlayerPrefs.SetInt( DF_KEY, m_hval );
            // The date goes to plain PlayerPrefs while the value goes through EPlayerPrefs, so
            // both stores are saved.
            PlayerPrefs.SetString( DF_KEY + "_DATE", BRANELORSysUtil.todayStr() );
            PlayerPrefs.Save();
            EPlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Load the setting from player prefs.
    /// </summary>

    void restore()
    {
        if ( PlayerPrefs.GetString( DF_KEY + "_DATE" ).Equals( BRANELORSysUtil.todayStr() ) )
        {
            m_hval = EPlayerPrefs.GetInt( DF_KEY, 0 );
        }
        else
        {
            m_hval = 0;
        }

    }
}
