using UnityEngine;

/// <summary>
/// How many instructors the player has hired. The count is also the index of the next instructor's
/// price in OS_Products.instructorPrices, so the list of prices is the most that can be hired.
/// </summary>
public class OS_InstructorManager : MonoBehaviour {

	public static OS_InstructorManager instance;

	public float maxCount;

	/// <summary>
	/// Set from the server's user.instructor_cnt.
	/// </summary>
	public float MaxCount
	{
		set
		{
			maxCount = value;
		}
	}

	void Awake()
	{
		instance = this;
	}

	public bool isFullCnt()
	{
		return maxCount >= OS_Products.instance.instructorPrices.prices.Length;
	}
}
