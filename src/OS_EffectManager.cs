using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Spawns effect prefabs by name from Resources/FX through the object pool, so an effect can be
/// handed back with ObjectPoolController.Destroy. An effect whose prefab is missing is spawned as
/// an empty object that goes away after a while.
/// </summary>
public class OS_EffectManager : MonoBehaviour {

	public static OS_EffectManager instance;

	const string kFxAttackCrossHair = "fx_attack_crosshair";
	const string kFxMissileExplosion = "fx_missile_explosion";
	const string kFxGrenadeExplosion = "fx_grenade_explosion";
	const string kFxSpriteBigExplosion = "fx_sprite_big_explosion";
	const float kMissingFxLifetime = 2f;

	Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

	void Awake()
	{
		instance = this;
	}

	public GameObject genFx(string fx_name, Vector3 pos)
	{
		GameObject prefab = getPrefab(fx_name);
		if (prefab == null) {
			GameObject empty = new GameObject(fx_name);
			empty.transform.position = pos;
			Destroy(empty, kMissingFxLifetime);
			return empty;
		}
		return ObjectPoolController.Instantiate(prefab, pos, prefab.transform.rotation);
	}

	public Transform genAttackCrossHair(Vector3 pos)
	{
		return genFx(kFxAttackCrossHair, pos).transform;
	}

	public GameObject genFxMissileExplosion(Vector3 pos)
	{
		return genFx(kFxMissileExplosion, pos);
	}

	public GameObject genFxGrenadeExplosion(Vector3 pos)
	{
		return genFx(kFxGrenadeExplosion, pos);
	}

	public GameObject genFxSpriteBigExplosion(Vector3 pos)
	{
		return genFx(kFxSpriteBigExplosion, pos);
	}

	// a missing prefab is looked up and reported once.
	GameObject getPrefab(string fx_name)
	{
		GameObject prefab;
		if (prefabs.TryGetValue(fx_name, out prefab)) return prefab;

		prefab = Resources.Load("FX/" + fx_name) as GameObject;
		if (prefab == null) Debug.LogWarning("OS_EffectManager: no effect FX/" + fx_name);
		prefabs[fx_name] = prefab;
		return prefab;
	}
}
