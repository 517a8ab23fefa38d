/*
 * Opens store or catalogue pages from UI buttons, picking the URL by the running platform and by
 * the store flags set in the Inspector. Start overrides CID for the isAmazon and isSamsung flags,
 * and both click handlers build their non-Google URLs from CID, so Start must run before a click
 * for those overrides to apply. The Windows editor takes the same branches as Android, so the
 * Android choice can be tried without a device.
 */
using UnityEngine;

public class RateAndMoreGamesScript : MonoBehaviour
{
    #pragma warning disable 0649

	public string androidMoreGamesUrl;
	public string iosMoreGamesUrl;
	public string windowsMoreGAmesUrl;

    /// <summary>
    /// Sent as the Cid query value; Start overwrites the Inspector value when isAmazon or isSamsung
    /// is set.
    /// </summary>
    public int CID;
    public int PID;
    /// <summary>
    /// When true, the Android and editor branches open Google Play pages instead of the CID-based
    /// catalogue URL.
    /// </summary>
    public bool isGoogle;
    public bool isAmazon;
    public bool isSamsung;

    private void Start()
    {
        if (isAmazon)
        {
            CID = 10004;
        }

        // Checked after isAmazon, so with both flags set CID ends as 10005.
        if(isSamsung)
        {
            CID = 10005;
        }
    }
	public void onRateItClick()
	{
		// Each platform check is a separate if, but the platform has a single value, so at most
		// one branch opens a URL per call.
		if(Application.platform== RuntimePlatform.WindowsEditor)
		{
            if (isGoogle)
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
            else
                Application.OpenURL("http://www.moregames.example/wap/index.aspx?Cid="+CID+"&Appid="+PID+"");
		}

        if (Application.platform ==  RuntimePlatform.Android)
        {
            if (isGoogle)
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
            else
                Application.OpenURL("http://www.moregames.example/wap/index.aspx?Cid=" + CID + "&Appid=" + PID + "");
        }

        // All three Windows Store player architectures share one fixed page.
        if (Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
			Application.OpenURL ("https://www.microsoft.com/library/errorpages/smarterror.aspx?correlationId=o8ubPlKh%2bUOxrPvZ.0.0"); 
		}


		if(Application.platform == RuntimePlatform.IPhonePlayer)
        {
			Application.OpenURL ("");
		}
	}

	/// <summary>
	/// Non-Google builds send only CID here, without PID; Google builds open the Inspector-set
	/// androidMoreGamesUrl.
	/// </summary>
	public void onMoreGamesClick()
	{
		if(Application.platform== RuntimePlatform.WindowsEditor)
		{
            if (isGoogle)
                Application.OpenURL(androidMoreGamesUrl);
            else
                Application.OpenURL("http://www.moregames.example/wap/index.aspx?Cid=" + CID + "");
		}

        if (Application.platform == RuntimePlatform.Android)
        {
            if (isGoogle)
                Application.OpenURL(androidMoreGamesUrl);
            else
                Application.OpenURL("http://www.moregames.example/wap/index.aspx?Cid=" + CID + "");
        }

        if (Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
			Application.OpenURL (windowsMoreGAmesUrl); 
		}


		if (Application.platform== RuntimePlatform.IPhonePlayer)
        {
			Application.OpenURL (iosMoreGamesUrl);
		}
	}
}
