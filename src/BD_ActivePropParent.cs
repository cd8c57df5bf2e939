/*
 * Shows or hides a set of transforms depending on which props the character currently has
 * equipped. The check runs once, a frame after Start, and again whenever toggleProp is invoked by
 * name through BroadcastMessage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BD_ActivePropParent : MonoBehaviour {

    public enum ToggleMode
    {
        include,
        except
    }

    public List<BD_CharacterPropsManager.PROPS> props;

    public ToggleMode activeWhen;

    public Transform[] transforms;


    /// <summary>
    /// The first toggle waits one frame.
    /// </summary>
    IEnumerator Start() {
        yield return null;
        toggleProp();
    }

    /// <summary>
    /// include: the transforms are active if any listed prop is equipped, so an empty list hides
    /// them. except: they are active only if none is equipped, so an empty list shows them.
    /// </summary>
    void toggleProp()
    {
        if (activeWhen == ToggleMode.include)
        {
            bool equip = false;
            foreach (BD_CharacterPropsManager.PROPS p in props)
            {
                if (BD_CharacterPropsManager.instance.isEquip(p))
                {
                    equip = true;
                    break;
                }
            }
            foreach (Transform t in transforms)
            {
                t.gameObject.SetActive(equip);
            }
        }
        else if (activeWhen == ToggleMode.except)
        {
            bool equip = true;
            foreach (BD_CharacterPropsManager.PROPS p in props)
            {
                if (BD_CharacterPropsManager.instance.isEquip(p))
                {
                    equip = false;
                    break;
                }
            }
            foreach (Transform t in transforms)
            {
                t.gameObject.SetActive(equip);
            }
        }
    }
}
