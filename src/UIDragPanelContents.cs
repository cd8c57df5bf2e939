using UnityEngine;

/// <summary>
/// Attaching this script to a child of a scroll view will make it so the clipped panel will work with it, and will
/// make it drag the panel contents instead of the panel itself.
/// </summary>

#if UNITY_3_5
[AddComponentMenu("NGUI/Interaction/Drag Panel Content")]
#else
#endif
public class UIDragPanelContents : UIDragScrollView
{
}
