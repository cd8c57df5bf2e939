/*
 * Preview slot for a player property shown for the player or a friend; Start, refresh and
 * onContentsUpdated all route to setPreview, whose body is empty. A friend user can be stored
 * beforehand through setKakaoUser.
 */
using UnityEngine;

public class UIMCS_SetPlayerProp_Preview : MonoBehaviour
{
    public enum PREVIEW_TYPE
    {
        me,
        friend
    }

    public GameProgressManager.PLAYER_PROP prop;
    public PREVIEW_TYPE previewType;

    private BRANELORSocialUser ku; //친구 미리보기 용도

    // Use this for initialization
    private void Start()
    {
        setPreview();
    }

    public void setKakaoUser(BRANELORSocialUser k)
    {
        this.ku = k;
    }

    private void onContentsUpdated()
    {
        setPreview();
    }

    public void refresh()
    {
        onContentsUpdated();
    }

    private void setPreview()
    {
    }
}
