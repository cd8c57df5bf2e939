/// <summary>
/// The result of a battle as reported and shown: what was won, the bonus percents from skills
/// and spot events, and the totals made from them.
/// </summary>
public class GameResultInfo
{
	public string GameId;

	public int Score;

	public int Coin;

	public int Exp;

	public int PlayTime;

	public string Area_id;

	public string Level_id;

	public int Clear_rank;

	public bool IsGameCleared;

	// Percents, e.g. 15 for +15%.
	public float ExtraScorePercent;

	public BRANELORFloatNumber ExtraCoinPercent;

	public BRANELORFloatNumber ExtraExpPercent;

	// A fraction, e.g. 0.15 for +15%.
	public float TotalBonusScoreRate;

	public int BonusScore;

	public int ClearBonusScore;

	public int TotalScore;

	public int TotalCoin;

	public int TotalLevelScore;

	public GameResultInfo(string gameId, int score, int coin, int exp, int playTime, float extraScorePercent, float extraCoinPercent, float extraExpPercent, string area_id, string level_id, int clear_rank, bool isGameCleared)
		: this(gameId, score, coin, exp, playTime, extraScorePercent, extraCoinPercent, extraExpPercent)
	{
		this.Area_id = area_id;
		this.Level_id = level_id;
		this.Clear_rank = clear_rank;
		this.IsGameCleared = isGameCleared;
		int clearBonus = 0;
		if (isGameCleared && OS_LevelConfigManager.instance != null)
		{
			clearBonus = OS_LevelConfigManager.instance.getClearBonusScore(clear_rank);
		}
		this.makeTotals(clearBonus);
	}

	// The part shared with the survival and run results; they call makeTotals themselves.
	protected GameResultInfo(string gameId, int score, int coin, int exp, int playTime, float extraScorePercent, float extraCoinPercent, float extraExpPercent)
	{
		this.GameId = gameId;
		this.Score = score;
		this.Coin = coin;
		this.Exp = exp;
		this.PlayTime = playTime;
		this.Clear_rank = -1;
		this.IsGameCleared = true;
		this.ExtraScorePercent = extraScorePercent + spotEvent("score");
		this.ExtraCoinPercent = new BRANELORFloatNumber();
		this.ExtraCoinPercent.setValue(extraCoinPercent + spotEvent("coins"));
		this.ExtraExpPercent = new BRANELORFloatNumber();
		this.ExtraExpPercent.setValue(extraExpPercent + spotEvent("exp"));
	}

	protected static float spotEvent(string key)
	{
		if (OS_SpotEventManager.instance == null)
		{
			return 0f;
		}
		return OS_SpotEventManager.instance.getSpotEventValueEffective(key);
	}

	/// <summary>
	/// Example: score 1000 at +20% with a clear bonus of 500 totals 1000 + 200 + 500 = 1700.
	/// </summary>
	protected void makeTotals(int clearBonusScore)
	{
		this.ClearBonusScore = clearBonusScore;
		this.TotalBonusScoreRate = this.ExtraScorePercent / 100f;
		this.BonusScore = (int)(this.Score * this.TotalBonusScoreRate);
		this.TotalScore = this.Score + this.BonusScore + this.ClearBonusScore;
		this.TotalCoin = (int)(this.Coin * (1f + this.ExtraCoinPercent.Readable / 100f));
		this.TotalLevelScore = (int)(this.Exp * (1f + this.ExtraExpPercent.Readable / 100f));
	}
}
