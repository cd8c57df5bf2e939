// Stand-in for NGUI's UIDragScrollView: marks an object whose drags scroll the scroll view above it. There is no dragging.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
