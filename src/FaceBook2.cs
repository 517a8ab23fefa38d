/*
 * Each button handler only raises one static request flag on FbScript, for invite, share or like.
 */
using UnityEngine;

public class FaceBook2 : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

    public void OnInviteClick()
    {
        FbScript.fbInvite = true;
    }

    public void OnShareClick()
    {
        FbScript.fbShare = true;
    }

    public void OnLikeClick()
    {
        FbScript.fbLike = true;
    }
}
