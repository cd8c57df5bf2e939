using UnityEngine;

/// <summary>
/// A speech bubble effect that rides above its host for a moment, then goes back to the pool.
/// </summary>
public class OS_BubbleObject : MonoBehaviour
{
	[System.NonSerialized] public Transform host;

	public Vector3 offset = new Vector3(0f, 0.8f, 0f);

	public float lifeTime = 1.5f;

	private float elapsed;

	private void OnEnable()
	{
		this.elapsed = 0f;
	}

	private void LateUpdate()
	{
		this.elapsed += Time.deltaTime;
		if (this.elapsed > this.lifeTime || (this.host != null && !this.host.gameObject.activeInHierarchy))
		{
			this.host = null;
			ObjectPoolController.Destroy(base.gameObject);
			return;
		}
		if (this.host != null)
		{
			base.transform.position = this.host.position + this.offset;
		}
	}
}
