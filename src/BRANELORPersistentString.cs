using UnityEngine;

/// <summary>
/// String kept in SecuredPlayerPrefs under DF_KEY. Each assignment is saved at once, and the first
/// read loads it, giving an empty string when absent.
/// </summary>
[System.Serializable]
public class BRANELORPersistentString
{
    /// <summary>
    /// Current value of the setting, tied to player prefs.
    /// </summary>
    [SerializeField]
    private string m_hval;

    private bool restored = false;

    [SerializeField]
    public string DF_KEY;

    public string val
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
            SecuredPlayerPrefs.SetString( DF_KEY, m_hval );
            SecuredPlayerPrefs.Save();
        }
    }
    
    /// <summary>
    /// Load the setting from player prefs.
    /// </summary>
    
    void restore()
    {
        m_hval = SecuredPlayerPrefs.GetString( DF_KEY, string.Empty );
    }
}
