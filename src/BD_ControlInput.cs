/*
 * Turns touches and mouse presses reported by Gesture into mole hits. A tap that meets the GUI
 * layer within 20 units is dropped; otherwise a ray from the game camera takes the first
 * Default-layer collider within 100 units and, if it is tagged as a mole, raises OnMoleHit with
 * the hole above it.
 */
using UnityEngine;
using System;

public class BD_ControlInput : MonoBehaviour {
	public Camera gameMainCamera;
	public Camera GUICamera;
    public PoolableObject fxControlPoint;

    /// <summary>
    /// BDGameController subscribes to this while it is enabled.
    /// </summary>
    public static event System.Action<BD_WA_Hole> OnMoleHit;

	void OnEnable ()
	{
		Gesture.onTouchDownE += HandleonTouchDownE;
		Gesture.onMouse1DownE += HandleonTouchDownE;
	}

	void OnDisable ()
	{
		Gesture.onTouchDownE -= HandleonTouchDownE;
		Gesture.onMouse1DownE -= HandleonTouchDownE;
	}

    private bool isGUIHit(Vector2 pos)
    {
        Ray ray = GUICamera.ScreenPointToRay(pos);
        // A mask with only the GUI layer's bit set, so every other layer is ignored.
        int layerMask = 1 << LayerMask.NameToLayer("GUI");
        if (Physics.Raycast(ray, 20, layerMask))
        {
            print("GUI hit");
            return true;
        }
        return false;
    }

	private void HandleonTouchDownE (Vector2 pos)
	{
        if (isGUIHit(pos))
        {
            return;
        }

        RaycastHit hit;
        Ray ray = gameMainCamera.ScreenPointToRay(pos);
            int layerMask = 1 << LayerMask.NameToLayer("Default");
        if (Physics.Raycast(ray, out hit, 100, layerMask))
        {
            print(hit.collider.gameObject.name);
            // Only colliders with this tag count; the hole is searched upward from the collider,
            // so the collider can sit on a child of the hole.
            if (hit.collider.gameObject.tag.Equals("TAG_BD_MOLE"))
            {
                if (OnMoleHit != null)
                {
                    OnMoleHit(hit.collider.gameObject.GetComponentInParent<BD_WA_Hole>());
                }
            }
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
