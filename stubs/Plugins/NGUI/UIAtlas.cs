// Stand-in for NGUI's UIAtlas: the sprite sheet a UISprite names; holds no sprites here.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
