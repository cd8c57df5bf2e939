// Stand-in for HOTween's TweenDelegate: the callback type of OnComplete.
namespace Holoville.HOTween.Core
{
	public class TweenDelegate
	{
		public delegate void TweenCallback();
	}
}
