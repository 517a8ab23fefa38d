using UnityEngine;

public class FaceBook : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Deactivating the button also stops this Update, so it stays hidden once connected.
        if (FbScript.isFbConnected)
        {
            gameObject.SetActive(false);
        }
	}

    public void LogInPressed()
    {
        FbScript.fbLogin = true;
    }

   
}
