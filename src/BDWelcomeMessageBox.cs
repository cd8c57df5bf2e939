/*
 * Plays a character cut-in when the box pops up, and the cut-out trigger before the base close.
 */
using UnityEngine;

public class BDWelcomeMessageBox : UIMCSMessageBox {

    public Animator charAnimator;
    protected override void onDidPopup()
    {
        charAnimator.SetTrigger("cutin");
    }

    public override void close()
    {
        charAnimator.SetTrigger("cutout");
        base.close();
    }
}
