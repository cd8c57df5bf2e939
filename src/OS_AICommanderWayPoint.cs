using UnityEngine;

/// <summary>
/// The path of a level, its children being the points in order from the player's side to the
/// far side. AI leaders walk it, followers may run it, and allies that fall behind rejoin on it.
/// </summary>
public class OS_AICommanderWayPoint : MonoBehaviour
{
	/// <summary>
	/// A point on the path about three units behind the commander, where fresh or lost allies
	/// come in; without path points, straight behind the commander.
	/// </summary>
	public Vector3 getAlliedSpawnLocation(Vector3 commanderPosition)
	{
		Vector3 wanted = commanderPosition + new Vector3(0f, -3f, 0f);
		Vector3 best = wanted;
		float bestDistance = float.PositiveInfinity;
		foreach (Transform point in base.transform)
		{
			if (point.position.y > commanderPosition.y)
			{
				continue;
			}
			float d = (point.position - wanted).sqrMagnitude;
			if (d < bestDistance)
			{
				bestDistance = d;
				best = point.position;
			}
		}
		return new Vector3(best.x + Random.Range(-0.5f, 0.5f), best.y, 0f);
	}
}
