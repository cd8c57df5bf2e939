/*
 * Holds the current and previous game mode as plain fields and publishes itself as a static
 * instance in Awake; nothing here changes the modes.
 */
using UnityEngine;

public class BD_GameModeManager : MonoBehaviour {
    public enum GAME_MODE {
        none,
        title,
        room,
        stage_progress,
        camera
    }
    public GAME_MODE game_mode;
    public GAME_MODE last_game_mode;
    
    public static BD_GameModeManager instance;

    void Awake () {
        instance = this;
    }
}
