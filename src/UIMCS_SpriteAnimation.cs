using UnityEngine;

/// <summary>
/// Plays one of several frame sequences on a sprite, looping. Frame names come from
/// spriteNameFormat with {0} the sequence index and {1} the frame number from 1, so the
/// default format gives "anim_02_01", "anim_02_02", ... for sequence 2.
/// </summary>
public class UIMCS_SpriteAnimation : MonoBehaviour {

	public UISprite sprite;
	public string spriteNameFormat = "anim_{0:00}_{1:00}";
	public int frameCount = 1;
	public float framesPerSecond = 10f;

	int seqIndex;
	int frame;
	float elapsed;

	void Awake() {
		if(sprite == null) {
			sprite = GetComponent<UISprite>();
		}
	}

	/// <summary>
	/// Switches to the sequence and starts it from its first frame.
	/// </summary>
	public void setSeqIndex(int index) {
		seqIndex = index;
		frame = 0;
		elapsed = 0;
		showFrame();
	}

	void Update() {
		if(frameCount <= 1 || framesPerSecond <= 0) {
			return;
		}
		elapsed += Time.deltaTime;
		float frameTime = 1f / framesPerSecond;
		// A long frame may pass several animation frames at once.
		if(elapsed >= frameTime) {
			int steps = (int)(elapsed / frameTime);
			elapsed -= steps * frameTime;
			frame = (frame + steps) % frameCount;
			showFrame();
		}
	}

	void showFrame() {
		if(sprite == null) {
			sprite = GetComponent<UISprite>();
		}
		if(sprite != null) {
			sprite.spriteName = string.Format(spriteNameFormat, seqIndex, frame + 1);
		}
	}
}
