// Stand-in for iOS Native's ISN_Result: whether a native call succeeded.
public class ISN_Result
{
	public bool IsSucceeded { get; private set; }

	public ISN_Result(bool isSucceeded)
	{
		IsSucceeded = isSucceeded;
	}
}
