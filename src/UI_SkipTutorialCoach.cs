using UnityEngine;

/// <summary>
/// The "skip tutorial" button the tutorial reveals part way; skipping marks the tutorial done and
/// goes on to the title.
/// </summary>
public class UI_SkipTutorialCoach : MonoBehaviour
{
	public GameObject contents;

	private void Awake()
	{
		this.contents.SetActive(false);
	}

	public void show()
	{
		this.contents.SetActive(true);
	}

	public void onClickSkip()
	{
		AudioController.Play("sfx_gui_click");
		OS_TutorialController.instance.onQuitTutorial();
		Time.timeScale = 1f;
		LoadSceneManager.LoadLevel(OS_TutorialController.instance.titleScene);
	}
}
