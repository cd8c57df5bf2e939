/*
 * Shows a combo label that fades in, springs upward and fades out. OnEventCombo restarts the
 * effect, and Update runs it frame by frame.
 */
using UnityEngine;
using System.Timers;

public class BRANELORComboPanel : MonoBehaviour 
{
	public UIPanel panel;
	public UILabel lblText;
	public static BRANELORComboPanel instance;

	private float elapsed;
	private bool needMove;
	
	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	void Awake()
	{
		instance = this;
	}

	void Start () {
		this.panel.alpha = 0f;
		this.lblText.text = string.Empty;
	}

	void Update()
	{
		if(needMove)
		{
			// Alpha rises by 2 per second for 0.5 s (0 to about 1), then falls by 10/3 per second
			// for 0.3 s (about 1 to 0); after that it is forced to 0 and the effect stops.
			if(elapsed < 0.5f)
			{
				panel.alpha += 2.0f * Time.deltaTime;
				iTween.MoveBy(panel.gameObject, iTween.Hash("y",0.2f, "time" , 0.5f, "easetype", "spring"));
			}
			else if(elapsed < 0.8f)
			{
				panel.alpha -= (10.0f/3.0f) * Time.deltaTime;
			}
			else
			{
				needMove = false;
				elapsed = 0.0f;
				panel.alpha = 0.0f;
			}
			elapsed += Time.deltaTime;
		}
	}
	
	void OnEventCombo(int comboCount)
	{
		// Resets alpha, tweens, position and scale so that a new combo starts the effect over,
		// even in the middle of a running one.
		this.panel.alpha = 0.0f;
		iTween.Stop(panel.gameObject);
		panel.transform.localPosition = Vector3.zero;
		panel.transform.localScale = Vector3.one * 0.8f;
		this.lblText.text = string.Format("{0}COMBO", comboCount);
		needMove = true;
		elapsed = 0.0f;
	}
}
