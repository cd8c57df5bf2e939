/*
 * Shows its child coach-mark objects a limited number of times, counting showings in a persistent
 * counter and deleting the children once the limit is passed.
 */
using UnityEngine;

public class BDCoachMarkAllabexProps : MonoBehaviour {

    public BRANELORPersistentInt coachCount;
    public int showUntilCnt;

    void Start()
    {
        // With showUntilCnt 2, the counts 0, 1 and 2 show the mark and increment it, which gives
        // three showings; at count 3 the mark is hidden.
        if (coachCount.val > showUntilCnt)
        {
            hide();
        }
        else {
            coachCount.val++;
        }

    }

    public void hide() {
        BRANELORSysUtil.deleteChildren<Transform>(transform);
    }

}
