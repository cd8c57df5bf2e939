/*
 * Plays a timed reveal in which an ingredient sprite spins and turns into the picked skill's
 * sprite, followed by a message. It then opens a panel comparing the picked level with the
 * fighter's equipped level. show is a coroutine that sets up every sprite and label first, steps
 * through the animation with fixed waits, and finishes only when btnPressed turns true. coSpinFx
 * runs alongside it to play the spinning sound.
 */
using UnityEngine;
using System.Collections;

public class UIMCSSkillApplyMessageBox : UIMCSMessageBox {
	

	public enum INGREDIENT_TAG {silver_gear, gold_gear, textbook_lv1, textbook_lv2};
	
	public int fighter_id;

	public UISprite spirteIngredient;
	public UISprite spriteSkillPicked;
	public UISprite spriteSkillEquipped;
	
	/// <summary>
	/// Set in Awake, so it points at the most recently awakened box.
	/// </summary>
	public static UIMCSSkillApplyMessageBox instance;
	
	public UIPanel pnlSkillApplyBox;
	
	public UILabel lblSkillPickedMsg;
	public UILabel lblSkillTitlePicked;
	public UILabel lblSkillTitleEquipped;
	
	public Transform spritePositionFrom;
	public Transform spritePositionTo;
	
	void Awake(){
		instance = this;
	}
			
	public IEnumerator show( ArrayList fighter_upgrades, UIMCSStatUpgradeMessageBox.STAT_UPGRADE_KEY key, int levelPicked, string ingredient_itemTag, string skillPickedMsg ){
	
		// 뽑기 준비
		lblSkillPickedMsg.gameObject.SetActive(false);
		
		spirteIngredient.transform.position = spritePositionFrom.position;
		spriteSkillPicked.transform.position = spritePositionFrom.position;
		
		// Enum.Parse throws on a tag that is not one of the four names. Sprite names use the enum
		// position plus one, so gold_gear maps to part_2.
		INGREDIENT_TAG ing_tag = (INGREDIENT_TAG)System.Enum.Parse(typeof(INGREDIENT_TAG), ingredient_itemTag);
		
		spirteIngredient.spriteName = "part_" + ((int)ing_tag+1);
		spriteSkillPicked.spriteName = "s_part_" + ((int)key+1);
	
		// fighter_upgrades is indexed by the stat key's enum position, so its order must match
		// STAT_UPGRADE_KEY. A level of 0 shows the s_part_0 sprite.
		int equippedLevel = int.Parse(fighter_upgrades[(int)key].ToString());
		if (equippedLevel > 0) {
			spriteSkillEquipped.spriteName = "s_part_" + ((int)key+1);
		} else {
			spriteSkillEquipped.spriteName = "s_part_0";
		}
		
		spirteIngredient.gameObject.SetActive(true);
		spriteSkillPicked.gameObject.SetActive(false);				
				
		pnlSkillApplyBox.gameObject.SetActive(false);
		
		yield return null;
				
		// 뽑기 1
		iTween.RotateBy( spirteIngredient.gameObject, 
			iTween.Hash("y", 5, "time", 5, "easetype", "EaseInQuad"));
		
		StartCoroutine(coSpinFx());
					
		// iTween RotateBy multiplies its amount by 360, so the ingredient makes five turns over
		// five seconds. This wait lets three seconds of that pass before the picked sprite
		// appears.
		yield return new WaitForSeconds(3f);
		
		spirteIngredient.gameObject.SetActive(true);
		spriteSkillPicked.gameObject.SetActive(true);
		
		// 뽑기 2
		iTween.RotateBy( spriteSkillPicked.gameObject, 
			iTween.Hash("y", 5, "time", 2, "easetype", "EaseOutQuad"));
		
		yield return new WaitForSeconds(2f);
		

		AudioController.Play("tada");

		spirteIngredient.gameObject.SetActive(false);
		spriteSkillPicked.gameObject.SetActive(true);
					
		yield return new WaitForSeconds(1f);
		
		// 뽑기 3
		AudioController.Play("fx_game_wind");
		lblSkillPickedMsg.text = skillPickedMsg;
		lblSkillPickedMsg.gameObject.SetActive(true);	
		
		yield return new WaitForSeconds(1.8f);
		
		// 뽑은 스킬이 위로
		iTween.MoveTo(spriteSkillPicked.gameObject, 
			iTween.Hash("position", spritePositionTo.position, "islocal", false, "time", 0.5f, "easetype", "linear"));
		
		lblSkillPickedMsg.gameObject.SetActive(false);
		
		// 뽑은 스킬 현황 출력
		
		pnlSkillApplyBox.gameObject.SetActive( true );
		lblSkillTitlePicked.text = GameUtil.getStatUpgradeValTitle((int)key, levelPicked, fighter_id, false);
		lblSkillTitleEquipped.text = GameUtil.getStatUpgradeValTitle((int)key, equippedLevel, fighter_id, true);
		
		AudioController.Play("fx_game_wind");
		// Cleared right before the box fades in, so the wait loop below ends only once btnPressed
		// is set after this point.
		this.btnPressed = false;
		iTween.ValueTo(gameObject,  
			iTween.Hash("from", 0, "to", 1, "time", 0.3f, "onupdate", "OnFadeInUpdate"));
		iTween.ScaleFrom(pnlMessageBox.gameObject, 
					iTween.Hash("scale", Vector3.one * 0.7f, "time", 0.3f, "easetype", "spring"));
		
		while( !this.btnPressed ){
			yield return null;
		}
	}
	

	
	/// <summary>
	/// Plays the wheel sound fourteen times, with gaps of 0.7, 0.6 and 0.5 seconds, then ten of
	/// 0.3, then a last 0.5. The ticking speeds up, and the last sound lands at 4.8 seconds, just
	/// before the tada at five seconds in show.
	/// </summary>
	IEnumerator coSpinFx(){
		AudioController.Play("slot_wheel");
		yield return new WaitForSeconds(0.7f);
		AudioController.Play("slot_wheel");
		yield return new WaitForSeconds(0.6f);
		AudioController.Play("slot_wheel");
		yield return new WaitForSeconds(0.5f);
		AudioController.Play("slot_wheel");
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("slot_wheel");
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("slot_wheel");
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("slot_wheel");
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("slot_wheel");
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("slot_wheel");
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("slot_wheel");
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("slot_wheel");
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("slot_wheel");
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("slot_wheel");
		yield return new WaitForSeconds(0.3f);
		AudioController.Play("slot_wheel");
		yield return new WaitForSeconds(0.5f);
	}

}
