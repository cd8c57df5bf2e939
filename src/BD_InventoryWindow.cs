using UnityEngine;
using System.Collections;

public class BD_InventoryWindow : MonoBehaviour {

	public BD_Card[] cards;
	public BD_LevelSprite[] levels;
	public string fx_flipSound;

	void Awake()
	{

		cards = transform.GetComponentsInChildren<BD_Card>();
		levels = transform.GetComponentsInChildren<BD_LevelSprite>();
		var i = 0;
		foreach(var level in levels)
		{
			// Levels are numbered in hierarchy order.
			level.index = i++; 
		}

	}

	// Use this for initialization
	IEnumerator Start () {

		yield return null;
		foreach(var card in cards)
		{
			card.doBackSide();
		}
		yield return null;

		// The first allabex_level cards flip, so it must not exceed the card or level counts.
		var targetIndex = (int)BD_PlayerData.instance.allabex_level;

		var i = 0;
		while(i < targetIndex)
		{
			cards[i].doFlip();
			levels[i].doActive();
			AudioController.Play(fx_flipSound);
			// Staggers each flip by 0.14 s.
			yield return new WaitForSeconds(0.14f);
			i++;
		}


	}
	
}
