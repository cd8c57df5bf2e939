/*
 * Publishes itself as a static instance in Awake and is kept across scene loads by
 * DontDestroyOnLoad.
 */
using UnityEngine;

public class BD_GameData : MonoBehaviour {

    public static BD_GameData instance;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {

    }



}
