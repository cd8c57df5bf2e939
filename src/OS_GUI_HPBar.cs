using UnityEngine;

/// <summary>
/// Life bar over a unit: follows its host, shrinks with its life, shows its rank icon and, in
/// versus battles, the owner's name and photo over the leaders. Goes back to the pool when the
/// host dies.
/// </summary>
public class OS_GUI_HPBar : MonoBehaviour
{
	[System.NonSerialized] public OS_LifeMover host;

	// Scaled on x from 1 (full) to 0 (dead).
	public Transform bar;

	public UISprite rankIcon;

	public GameObject profile;

	public UILabel lblName;

	public KKProfileImgLoader photoLoader;

	public Vector3 offset = new Vector3(0f, 0.7f, 0f);

	private float scale = 1f;

	public void setScale(OS_LifeMover.UNIT_SIZE size)
	{
		// small, medium, big
		this.scale = 1f + (int)size * 0.4f;
		base.transform.localScale = Vector3.one * this.scale;
	}

	public void setRank(string rankSprite)
	{
		this.rankIcon.spriteName = rankSprite;
	}

	public void setProfile(string uid, string name, string profile_url)
	{
		this.profile.SetActive(true);
		this.lblName.text = name;
		this.photoLoader.load(uid, profile_url, false);
	}

	public void disableProfile()
	{
		this.profile.SetActive(false);
	}

	private void LateUpdate()
	{
		if (this.host == null || !this.host.gameObject.activeInHierarchy || !this.host.hasLife())
		{
			this.host = null;
			ObjectPoolController.Destroy(base.gameObject);
			return;
		}
		base.transform.position = this.host.transform.position + this.offset * this.scale;
		this.bar.localScale = new Vector3(Mathf.Clamp01(this.host.life / this.host.maxLife), 1f, 1f);
	}
}
