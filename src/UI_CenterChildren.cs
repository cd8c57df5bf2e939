/*
 * Keeps a widget group centred on this object's position. Recenter measures the absolute bounds of
 * all widgets beneath and shifts each direct child by the gap between the pivot and that centre on
 * the chosen axes. It runs at Start, every frame when enabled, and on demand through a one-shot
 * flag, in edit mode too.
 */
using UnityEngine;

/// <summary>
/// will update NGUI element position and make sure guis are within specific canvas.
/// </summary>
/// 
[ExecuteInEditMode]
public class UI_CenterChildren : MonoBehaviour {
    public enum Direction
    {
        None,
        Horizontal,
        Vertical,
        Both

    }

    public Direction direction = Direction.Both;
    public bool repositionNow = false;

    public bool everyFrame = true;

    void Start()
    {
        Recenter();
    }

    void Update()
    {
        if (everyFrame)
        {
            Recenter();
        }
        if (repositionNow)
        {           
            // The flag is cleared before recentering, so each tick of it triggers exactly one
            // extra pass.
            repositionNow = false;   
            Recenter();
        }
    }

    void Recenter()
    {
        if (direction != Direction.None)
        {
            Bounds b = NGUIMath.CalculateAbsoluteWidgetBounds(transform);
            Vector3 center = b.center;

            if (direction == Direction.Horizontal || direction == Direction.Both)
            {
                // Example: pivot x 0 and bounds centre x 0.2 give x = -0.2, moving every child
                // left so the centre lands on the pivot.
                float x = (transform.position.x - center.x);
                foreach (Transform t in transform)
                    t.Translate(x, 0f, 0f);
            }

            if (direction == Direction.Vertical || direction == Direction.Both)
            {
                float y = (transform.position.y - center.y);
                foreach (Transform t in transform)
                    t.Translate(0f, y, 0f);
            }
        }
    }
}
