/*
 * Builds the song list one frame after start, adding a thumbnail cell per song in BD_LevelManager
 * and repositioning the grid, then clears the video cache a frame later.
 */
using UnityEngine;
using System.Collections;

public class BDSongListPanel : MonoBehaviour {
    public GameObject songThumbCell;
    public UIGrid grid;

    // Use this for initialization
    IEnumerator Start()
    {
        yield return null;
        fillGrid();
        yield return null;
        BD_VideoManager.instance.clearAllVideoCache();
    }

    void fillGrid()
    {
        int songIndex = 0;
        foreach (var s in BD_LevelManager.instance.songs)
        {
            var go = NGUITools.AddChild(grid.gameObject, songThumbCell);
            var p = go.GetComponent<BD_SongThumPanel>();
            // The index is the song's position in the songs list, starting at 0.
            p.songIndex = songIndex;
            songIndex++;
        }
        grid.Reposition();
    }

}
