// Stand-in for PolyNav 2D's agent: moves its transform in a straight line toward the destination at maxSpeed each frame, turning it to face the way it goes when rotateTransform is set.
using System;
using UnityEngine;

public class PolyNavAgent : MonoBehaviour
{
	public float maxSpeed = 3.5f;
	public float stoppingDistance = 0.1f;
	public bool shouldRestrict;
	public bool rotateTransform;

	Vector2 destination;
	bool moving;
	Action<bool> reached;

	public float currentSpeed { get; private set; }
	public Vector2 movingDirection { get; private set; }

	// The callback hears true when the agent arrives.
	public bool SetDestination(Vector2 goal, Action<bool> callback = null)
	{
		destination = goal;
		moving = true;
		reached = callback;
		return true;
	}

	void Update()
	{
		currentSpeed = 0f;
		if (!moving)
			return;
		Vector3 position = transform.position;
		Vector2 toGoal = destination - (Vector2)position;
		float distance = toGoal.magnitude;
		if (distance <= stoppingDistance)
		{
			Arrive();
			return;
		}
		float step = Math.Min(distance, maxSpeed * Time.deltaTime);
		Vector2 direction = toGoal / distance;
		transform.position = new Vector3(position.x + direction.x * step, position.y + direction.y * step, position.z);
		movingDirection = direction;
		if (rotateTransform)
			transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
		currentSpeed = Time.deltaTime > 0f ? step / Time.deltaTime : 0f;
		if (distance - step <= stoppingDistance)
			Arrive();
	}

	void Arrive()
	{
		moving = false;
		Action<bool> callback = reached;
		reached = null;
		if (callback != null)
			callback(true);
	}
}
