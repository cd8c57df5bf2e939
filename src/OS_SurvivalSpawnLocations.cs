/*
 * An empty marker whose children OS_SurvivalController scans for enemy spawn dummies.
 */
using UnityEngine;

public class OS_SurvivalSpawnLocations : MonoBehaviour {
}
