// Stand-in for iVidCapPro's iVidCapProEdit: only its StatusCode type, which the game names in a handler and reads no value of.
public class iVidCapProEdit
{
	public enum StatusCode
	{
	}
}
