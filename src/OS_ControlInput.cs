using System;
using UnityEngine;

/// <summary>
/// Battle touches: a tap on an enemy makes it the attack target, a tap on the ground a move
/// order. Taps on the GUI are left to the GUI.
/// </summary>
public class OS_ControlInput : MonoBehaviour
{
	public static event Action<OS_Follower> OnTargetEnemyUpdated;

	// How close to an enemy a tap must land, in world units.
	public float tapRadius = 0.6f;

	private void OnEnable()
	{
		Gesture.onTouchDownE += this.onTouchDown;
		Gesture.onMouse1DownE += this.onTouchDown;
	}

	private void OnDisable()
	{
		Gesture.onTouchDownE -= this.onTouchDown;
		Gesture.onMouse1DownE -= this.onTouchDown;
	}

	private bool isGUIHit(Vector2 pos)
	{
		Camera gui = OS_GameController.instance.gameGUICam;
		if (gui == null)
		{
			return false;
		}
		return Physics.Raycast(gui.ScreenPointToRay(pos), 20f, 1 << LayerMask.NameToLayer("GUI"));
	}

	private void onTouchDown(Vector2 pos)
	{
		OS_GameController gc = OS_GameController.instance;
		if (gc == null || gc.IsGameOver || this.isGUIHit(pos))
		{
			return;
		}
		Vector3 world = gc.gameMainCam.ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f));
		world.z = 0f;
		OS_LifeMover enemy = this.findEnemyAt(world);
		if (enemy != null)
		{
			gc.ControlAttackTarget = enemy.transform;
			if (OnTargetEnemyUpdated != null)
			{
				OnTargetEnemyUpdated(enemy.GetComponent<OS_Follower>());
			}
			return;
		}
		gc.ControlTargetPosition = world;
		gc.onTouchPos(world);
	}

	// The living enemy nearest the tap, within tapRadius.
	private OS_LifeMover findEnemyAt(Vector3 world)
	{
		Collider2D[] hits = Physics2D.OverlapCircleAll(new Vector2(world.x, world.y), this.tapRadius, 1 << LayerMask.NameToLayer("ENEMY_FORCES"));
		OS_LifeMover nearest = null;
		float best = float.PositiveInfinity;
		foreach (Collider2D hit in hits)
		{
			OS_LifeMover m = hit.GetComponentInParent<OS_LifeMover>();
			if (m == null || m.forceSide != OS_LifeMover.FORCE_SIDE.enemy || !m.hasLife())
			{
				continue;
			}
			float d = (m.transform.position - world).sqrMagnitude;
			if (d < best)
			{
				best = d;
				nearest = m;
			}
		}
		return nearest;
	}
}
