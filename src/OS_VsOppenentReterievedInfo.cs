/*
 * Serializable holder of unit and battle counts plus a float estimation, all starting at zero.
 */
using UnityEngine;

[System.Serializable]
public class OS_VsOppenentReterievedInfo  {

    public int unitCount = 0;
    public int winBattleCount = 0;
    public int totalBattleCount = 0;
    public float estimation = 0;
}
