using UnityEngine;

/// <summary>
/// One pet in the pet change panel: its picture and weapon level.
/// </summary>
public class CellPetChangeControl : MonoBehaviour {
	public UISprite sprPet;
	public UILabel lblLevel;

	public int petIndex;
	public int weaponLevel;

	public void load(int petIndex, int weaponLevel) {
		this.petIndex = petIndex;
		this.weaponLevel = weaponLevel;
		gameObject.name = "pet_" + petIndex.ToString("00");
		updateState();
	}

	// Sent by the panel when the active pet changes.
	void onActivePetChanged() {
		updateState();
	}

	void updateState() {
		if(sprPet != null)
			sprPet.spriteName = "pet_" + (petIndex + 1).ToString("00");
		if(lblLevel != null)
			lblLevel.text = "Lv." + weaponLevel;
	}
}
