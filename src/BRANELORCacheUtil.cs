/*
 * Keeps simple time-based cache expiry in PlayerPrefs: each key stores an expiry moment and an
 * interval in minutes under two prefixed entries. initCache must run first for a key.
 * needRefreshCache then compares the stored expiry with now and, once it has passed, calls
 * resetCache to push it one interval ahead. For "cache_profile" it also empties a cache directory.
 */
using UnityEngine;

public class BRANELORCacheUtil : MonoBehaviour
{
    public static string k_CacheKey_prefix = "DF_CACHE_KEY_";

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static string getCacheDFPrefix( string key )
    {
        return k_CacheKey_prefix + key;

    }

    public static string getCacheIntervalPrefix( string key )
    {
        return k_CacheKey_prefix + "INTERVAL_" + key;
    }


    public static void initCache( string key, int durationInMinutes )
    {
        // Expiry is written only when none is stored, so calling initCache on every launch never
        // pushes an existing expiry forward; the interval below is always overwritten.
        if ( PlayerPrefs.GetString( getCacheDFPrefix( key ), string.Empty ).Equals( string.Empty ) )
        {           

            System.DateTime _ex_time = System.DateTime.Now.AddMinutes( durationInMinutes );

            print( "extime init" + _ex_time );

            PlayerPrefs.SetString( getCacheDFPrefix( key ), _ex_time.ToBinary().ToString() );
            PlayerPrefs.Save();

        }
        PlayerPrefs.SetInt( getCacheIntervalPrefix( key ), durationInMinutes );
        PlayerPrefs.Save();

    }


    public static bool needRefreshCache( string key )
    {
        // Needs a stored expiry from initCache, since an empty string does not parse as a number.
        // Example: initCache("x", 30) at 10:00 stores 10:30; a check at 10:31 returns true and
        // stores 11:01.
        long temp = System.Convert.ToInt64( PlayerPrefs.GetString( getCacheDFPrefix( key ) ) );
        System.DateTime _date = System.DateTime.FromBinary( temp );

        if ( _date < System.DateTime.Now )
        {
            resetCache( key );
            if ( key.Equals( "cache_profile" ) )
            {
                clear_profile_cache();
            }
            return true;
        }

        return false;
    }

    public static void resetCache( string key )
    {
        // Falls back to 60 minutes when no interval was ever stored for this key.
        int durationInMinutes = PlayerPrefs.GetInt( getCacheIntervalPrefix( key ), 60 );

        System.DateTime _ex_time = System.DateTime.Now.AddMinutes( durationInMinutes );
        PlayerPrefs.SetString( getCacheDFPrefix( key ), _ex_time.ToBinary().ToString() );

        PlayerPrefs.Save();
    }

    private static void clear_profile_cache()
    {
        print( "clear_profile_cache" );

        System.IO.DirectoryInfo dicInfo = new System.IO.DirectoryInfo( KakaoLBManager.getFBCacheDir() );
        // Deletes every file directly in the directory returned by KakaoLBManager.getFBCacheDir();
        // subdirectories are left alone.
        foreach ( System.IO.FileInfo file in dicInfo.GetFiles() )
        {
            file.Delete();
        }
    }
}
