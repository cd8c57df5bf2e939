/// <summary>
/// A run result: the clear bonus is paid per metre run.
/// </summary>
public class GameResultInfoRun : GameResultInfo
{
	public int KillCnt;

	public float Distance;

	public GameResultInfoRun(string gameId, int score, int coin, int exp, int playTime, float extraScorePercent, float extraCoinPercent, float extraExpPercent, int killCnt, float distance)
		: base(gameId, score, coin, exp, playTime, extraScorePercent, extraCoinPercent, extraExpPercent)
	{
		this.KillCnt = killCnt;
		this.Distance = distance;
		this.Area_id = "RUN";
		this.Level_id = string.Empty;
		float perMetre = OS_LevelConfigManager.instance != null ? OS_LevelConfigManager.instance.runDistanceBonusScore : 0f;
		// The clear bonus is distance times the per-metre rate, cut to an int: 120.7 m at 5 per
		// metre gives 603, and with no level config it is 0. The base constructor leaves
		// makeTotals to this call.
		this.makeTotals((int)(distance * perMetre));
	}
}
