/*
 * Shows each texture in tex in turn as a full-screen splash that fades in, holds for 1.5 seconds,
 * then fades out. Start waits for each FadeSplash run to finish before starting the next one.
 * FadeSplash sets the shared splash and fader fields, and OnGUI reads them on every GUI pass to
 * draw the image.
 */
using UnityEngine;
using System.Collections;

public class SlpashScript : MonoBehaviour {
    public Texture2D[] tex;
    public float faderSpeed;
    private float fader;
    private Texture2D splash;

    // Use this for initialization
    IEnumerator Start () {
        for(int i = 0; i < tex.Length; i ++) {
            yield return StartCoroutine(FadeSplash(tex[i]));
        }
        splash = null;
    }
    IEnumerator FadeSplash(Texture2D pSplash) {
        fader = 0f;
        splash = pSplash;
        while (fader < 1f)
        {
            yield return null;
            // Fader grows by frame time, so with faderSpeed 2 at 60 fps it rises about 0.033 per
            // frame and each fade lasts about half a second.
            fader += Time.deltaTime * faderSpeed;
        }
        fader = 1f;
        yield return new WaitForSeconds(1.5f);
        while(fader > 0f) {
            yield return null;
            fader -= Time.deltaTime * faderSpeed;
        }
        fader = 0f;
    }
    void OnGUI()
    {
        if(splash != null){
            // Alpha follows fader, 0 to 1. The tint is white, so the image keeps its own colours.
            GUI.color = new Color(1,1,1,fader);
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splash);
            GUI.color = Color.white;
        }
    }
	
}
