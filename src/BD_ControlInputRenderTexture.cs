/*
 * Maps taps on a render-texture display back into the scene it shows. A GUI-camera ray must hit
 * the given mesh collider; its texture coordinate becomes a viewport point for renderCamera, and a
 * second ray into the CHARACTERS layer looks for a BD_SequencerActivator, which is reported with
 * the screen position through OnPropTouched.
 */
using UnityEngine;
using System;

public class BD_ControlInputRenderTexture : MonoBehaviour
{
    public Camera renderCamera;
    public Camera GUICamera;
    public PoolableObject fxControlPoint;

    public static event System.Action<BD_SequencerActivator, Vector2> OnPropTouched;

    /// <summary>
    /// Must be a MeshCollider: RaycastHit.textureCoord is only filled in for mesh colliders, and it
    /// supplies the point used below.
    /// </summary>
    public MeshCollider characterRenderTextureCoorDectector;

    void OnEnable()
    {
        Gesture.onTouchDownE += HandleonTouchDownE;
        Gesture.onMouse1DownE += HandleonTouchDownE;
    }

    void OnDisable()
    {
        Gesture.onTouchDownE -= HandleonTouchDownE;
        Gesture.onMouse1DownE -= HandleonTouchDownE;
    }

    private bool isGUIHit(Vector2 pos)
    {
        Ray ray = GUICamera.ScreenPointToRay(pos);
        int layerMask = 1 << LayerMask.NameToLayer("GUI");
        if (Physics.Raycast(ray, 20, layerMask))
        {
            return true;
        }
        return false;
    }

    private void HandleonTouchDownE(Vector2 pos)
    {
        if (isGUIHit(pos))
        {
        }

        RaycastHit hit;
        Ray ray = GUICamera.ScreenPointToRay(pos);
        int layerMask = 1 << LayerMask.NameToLayer("GUI");
        if (Physics.Raycast(ray, out hit, 100, layerMask) && hit.collider.gameObject == characterRenderTextureCoorDectector.gameObject)
        {
            print("hit:" + hit.collider.gameObject.name);
            print("hit textCoord:" + hit.textureCoord);

            // UV and viewport coordinates both run from 0 to 1 starting bottom-left, so if the
            // display shows the whole render, UV (0.5, 0.5) aims through the center of
            // renderCamera's view.
            Ray rayToAim = renderCamera.ViewportPointToRay(hit.textureCoord);
            // Draws the aim ray for half a second in the editor's scene view.
            Debug.DrawRay(renderCamera.transform.position, rayToAim.direction * 100, Color.green, 0.5f);

            // hit is reused, so after this call it describes the character hit, not the display.
            if (Physics.Raycast(rayToAim, out hit, 100,
                1 << LayerMask.NameToLayer("CHARACTERS")))
            {
                print(hit.collider.gameObject.name);
                var seqActivator = hit.collider.gameObject.GetComponent<BD_SequencerActivator>();
                if (seqActivator != null)
                { 
                    if (OnPropTouched != null)
                    {
                        // Passes the original screen position, not the world hit point.
                        OnPropTouched(seqActivator, pos);
                    }
                }
            }
        }
    }
}
