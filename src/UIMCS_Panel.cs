using UnityEngine;

/// <summary>
/// Marks the root of a UI panel, so a script inside can find and close the whole panel.
/// </summary>
public class UIMCS_Panel : MonoBehaviour {
}
