/// <summary>
/// A versus result: victory or defeat, the clear rank (negative on defeat), coins and battle
/// points, and both sides.
/// </summary>
public class GameResultInfoVS
{
	public string GameId;

	public int Coin;

	public BRANELORFloatNumber ExtraCoinPercent;

	public int Clear_rank;

	public int BattlePoint;

	public bool IsVictory;

	public OS_VSPlayer challenger;

	public OS_VSPlayer challengee;

	// Coins the opponent is paid on its side.
	public float ChallengeeCoinBase;

	public int TotalCoin;

	public GameResultInfoVS(string gameId, int coin, float extraCoinPercent, int clear_rank, int battlePoint, bool isVictory, OS_VSPlayer challenger, OS_VSPlayer challengee, float challengeeCoinBase)
	{
		this.GameId = gameId;
		this.Coin = coin;
		this.Clear_rank = clear_rank;
		this.BattlePoint = battlePoint;
		this.IsVictory = isVictory;
		this.challenger = challenger;
		this.challengee = challengee;
		this.ChallengeeCoinBase = challengeeCoinBase;
		float spot = 0f;
		if (isVictory && OS_SpotEventManager.instance != null)
		{
			spot = OS_SpotEventManager.instance.getSpotEventValueEffective("coins");
		}
		this.ExtraCoinPercent = new BRANELORFloatNumber();
		this.ExtraCoinPercent.setValue(extraCoinPercent + spot);
		this.TotalCoin = (int)(coin * (1f + this.ExtraCoinPercent.Readable / 100f));
	}
}
