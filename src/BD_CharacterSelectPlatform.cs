/*
 * Builds the character picker. Start wires the center-on-child callback, deploy creates one
 * platform and one character model per manager entry, and a frame later the view centers on the
 * active character. When scrolling settles on an unlocked character, it becomes active in the
 * manager and in the player controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BD_CharacterSelectPlatform : MonoBehaviour
{
    public GameObject platform_prefab;
    public int characters_count;
    public float cell_width;



    /// <summary>
    /// Parallel to platforms: entry i in each belongs to character i, and selectCharacter indexes
    /// this list with the manager index.
    /// </summary>
    public List<BD_Character> characters;
    public List<BD_CharacterPlatform> platforms;

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    IEnumerator Start()
    {
        UICenterOnChild centerOnChild = GetComponentInChildren<UICenterOnChild>();
        // Wired before deploy, so the centering from doDefaultCharacterSelected also reports
        // through onFinishScroll.
        centerOnChild.onFinished = onFinishScroll;

        deploy();
        yield return null;
        doDefaultCharacterSelected();
    }

    void Update()
    {
    }

    void deploy()
    {
        UIGrid grid = GetComponentInChildren<UIGrid>();
        characters_count = BD_CharacterManager.instance.characters.Count;
        BRANELORSysUtil.deleteChildren<BD_CharacterPlatform>(grid.transform);
        for (int i = 0; i < characters_count; i++)
        {
            var cell = NGUITools.AddChild(grid.gameObject, platform_prefab);
            cell.gameObject.name = "cell_" + i.ToString("00");
            var p = cell.GetComponent<BD_CharacterPlatform>();
            p.index = i;
            p.isLocked = !BD_CharacterManager.instance.getCharacterAt(i).unlocked;

            var mol = Instantiate(BD_CharacterManager.instance.getCharacterAt(i).characterPrefab.gameObject) as GameObject;
            // Puts the whole model hierarchy on the GUI layer with the rest of the picker.
            KGFUtility.SetLayerRecursively(mol, LayerMask.NameToLayer("GUI"));
            BRANELORSysUtil.deleteChildren<BD_Character>(p.characterContainerTransform);
            mol.transform.parent = p.characterContainerTransform;
            mol.transform.localPosition = Vector3.zero;
            mol.transform.localRotation = Quaternion.identity;
            // The model's shader follows the same locked flag as the platform's icon.
            mol.GetComponent<BD_Character>().isLocked = !BD_CharacterManager.instance.getCharacterAt(i).unlocked;
            platforms.Add(cell.GetComponent<BD_CharacterPlatform>());
            characters.Add(mol.GetComponent<BD_Character>());
        }
        grid.Reposition();
    }

    private void onFinishScroll()
    {
        var centeredCharacterIndex = GetComponentInChildren<UICenterOnChild>().centeredObject.GetComponent<BD_CharacterPlatform>().index;
        // Landing on a locked character changes nothing; the previous selection stays active.
        if (BD_CharacterManager.instance.getCharacterAt(centeredCharacterIndex).unlocked)
        {
            selectCharacter(centeredCharacterIndex);
        }
    }

    public void selectCharacter(int index)
    {
        // Setting the index fires OnActiveCharacterChanged, which drives every platform's select
        // or deselect animation.
        BD_CharacterManager.instance.activeCharacterIndex = index;
        characters[index].doAnimationSelected();

        BD_PlayerController.instance.setSelectedCharacterIndex(index);
    }


    private void doDefaultCharacterSelected()
    {
        var c = GetComponentInChildren<UICenterOnChild>();
        // Uses the manager's current index, so the picker opens on the last active character.
        c.CenterOn(platforms[BD_CharacterManager.instance.activeCharacterIndex].gameObject.transform);
    }

}
