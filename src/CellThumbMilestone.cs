/*
 * Unity component that holds a profile image loader, name label, placeholder sprite and cleared
 * sprite.
 */
using UnityEngine;


public class CellThumbMilestone : MonoBehaviour {


	public KKProfileImgLoader imgLoader;

	public UISprite imgNothumb;
	public UILabel lblName;
	public UISprite cleared;


	void Start () {
	
	}
	


	public void loadThumb(int n, int currentRanking)
	{

	}
}
