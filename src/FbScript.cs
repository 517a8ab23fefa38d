using UnityEngine;
using System;
using Facebook.Unity;

/// <summary>
/// Carries out the Facebook requests that FaceBook and FaceBook2 raise as flags. Each frame a raised
/// flag is handled once and cleared.
/// </summary>
public class FbScript : MonoBehaviour {

    public static bool fbLogin;
    public static bool fbInvite;
    public static bool fbShare;
    public static bool fbLike;
    public static bool isFbConnected;

    public string inviteMessage = "Come and drive with me!";
    public string shareLink = "https://play.google.com/store";
    public string pageUrl = "https://www.facebook.com";

	void Update () {
        if (fbLogin)
        {
            fbLogin = false;
            FB.LogInWithReadPermissions(new[] { "public_profile" }, success => isFbConnected = success);
        }
        if (fbInvite)
        {
            fbInvite = false;
            FB.AppRequest(inviteMessage);
        }
        if (fbShare)
        {
            fbShare = false;
            FB.ShareLink(new Uri(shareLink));
        }
        if (fbLike)
        {
            fbLike = false;
            Application.OpenURL(pageUrl);
        }
	}
}
