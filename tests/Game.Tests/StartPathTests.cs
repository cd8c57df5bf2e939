using UnityEngine;
using Xunit;

// The start path: the splash fetches the config and the data bundle, applies the data and goes on to the title.
public class StartPathTests : GameTest
{
	[Fact]
	public void SplashFetchesTheDataAndOpensTheTitle()
	{
		Player.Begin();

		Assert.True(RunUntil(() => Application.loadedLevelName == "title", 30f));
		BD_LevelManager levels = ((GameObject)Resources.Load("BDGameData_careok")).GetComponent<BD_LevelManager>();
		Assert.Equal(3, levels.songs_careok.Count);
		Assert.Equal("song_02", levels.songs_careok[1].Bundle);
		Assert.Equal("1", PlayerPrefs.GetString("infoJsonVersion"));
		Assert.Equal(1, PlayerPrefs.GetInt("infoAssetBundleVersion"));
	}
}
