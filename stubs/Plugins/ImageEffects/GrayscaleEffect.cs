// Stand-in for the grayscale image effect: a camera component switched on and off, which draws nothing.
using UnityEngine;

public class GrayscaleEffect : MonoBehaviour
{
}
