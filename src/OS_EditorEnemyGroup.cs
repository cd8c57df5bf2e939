using UnityEngine;

/// <summary>
/// Parent of a level's enemy groups (OS_DummyEnemyGroup); the stage is clear once it has no
/// child left and no enemy lives.
/// </summary>
public class OS_EditorEnemyGroup : MonoBehaviour
{
}
