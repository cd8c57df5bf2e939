/*
 * Deactivates its GameObject at Awake when the BEATS configuration is selected; under CAREOK it
 * stays active.
 */
using UnityEngine;

public class BD_ActiveBuildConfig : MonoBehaviour {

    public enum BCONFIG {
        CAREOK,
        BEATS
    }

    public BCONFIG activeConfig;

    void Awake()
    {
        if (activeConfig == BCONFIG.BEATS)
        {
            gameObject.SetActive (false);
        }
    }
}
