/*
 * A message box that hosts an inline native web view. `show` sets the title, switches loading
 * overlays on and off over a few frames, and plays a sound. It then measures the box's screen
 * rectangle from `BRANELORWebViewBounds`, opens the web view there, and keeps it open until a
 * button press sets `btnPressed`.
 */
using System.Collections;

using System.Collections.Generic;
using UnityEngine;

public class CyronexPlatformViewPanelController : UIMCSMessageBox {

    public void OnEnable(){


    }

    public void OnDisable(){

        base.OnDisable();
        
    }

    public IEnumerator show( string url , string title){


        print("open:" + url);
        lblTitle.text = title;
        // Each overlay is touched only if its scene controller exists, so this works from either
        // scene.
        if (EulaSceneController.instance)
        {
            EulaSceneController.instance.setLoading(true);
        }

        if (BRANELORHomeController.instance)
        {
            KKHomeTools.setLoading(true);
        }

        yield return null;
        // Clears any earlier press so it cannot end the wait below immediately.
        btnPressed = false;
        yield return null;

        if (BRANELORHomeController.instance)
        {
            KKHomeTools.setLoading(false);
        }

        if (EulaSceneController.instance)
        {
            EulaSceneController.instance.setLoading(false);
        }

        yield return null;
        AudioController.Play("loading_panel");

        yield return null;

        Vector2 lt = GetComponent<BRANELORWebViewBounds>().getLTPosition();
        Vector2 rb = GetComponent<BRANELORWebViewBounds>().getRBPosition();
        Vector2 bnd = new Vector2(GetComponent<BRANELORWebViewBounds>().getMostLeftPosition().x, GetComponent<BRANELORWebViewBounds>().getMostRightPosition().x);
        // Width and height are the corner differences; for example, lt (100,50) and rb (500,350)
        // give a 400 by 300 view. `bnd` carries the leftmost and rightmost x values.
        BRANELORSysUtil.showInlineWebView( url, (int)lt.x, (int)lt.y, (int)(rb.x - lt.x), (int)(rb.y - lt.y), bnd );

        // No timeout: the web view stays open until a button handler sets `btnPressed`.
        while (!btnPressed) {
            yield return null;
        }

        BRANELORSysUtil.closeInlineWebView( );


    }

}
