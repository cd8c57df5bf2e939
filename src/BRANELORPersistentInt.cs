using UnityEngine;

/// <summary>
/// Integer kept in SecuredPlayerPrefs under DF_KEY. Every assignment is saved at once, and the
/// first read loads it, giving 0 when absent.
/// </summary>
[System.Serializable]
public class BRANELORPersistentInt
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
            SecuredPlayerPrefs.SetInt( DF_KEY, m_hval );
            SecuredPlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Load the setting from player prefs.
    /// </summary>

    void restore()
    {
        m_hval = SecuredPlayerPrefs.GetInt( DF_KEY, 0 );
    }
}
