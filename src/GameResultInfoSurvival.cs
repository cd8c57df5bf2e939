/// <summary>
/// A survival result: the clear bonus is paid per enemy killed.
/// </summary>
public class GameResultInfoSurvival : GameResultInfo
{
	public int KillCnt;

	public GameResultInfoSurvival(string gameId, int score, int coin, int exp, int playTime, float extraScorePercent, float extraCoinPercent, float extraExpPercent, int killCnt)
		: base(gameId, score, coin, exp, playTime, extraScorePercent, extraCoinPercent, extraExpPercent)
	{
		this.KillCnt = killCnt;
		this.Area_id = "SURVIVAL";
		this.Level_id = string.Empty;
		float perKill = OS_LevelConfigManager.instance != null ? OS_LevelConfigManager.instance.survivalKillBonusScore : 0f;
		this.makeTotals((int)(killCnt * perKill));
	}
}
