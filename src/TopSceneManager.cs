/*
 * Counts down from 10 once per second, updating the label, then activates the web view object and
 * stops the repeating call.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopSceneManager : MonoBehaviour {
	public GameObject webview;
	public Text countDownText;

	private int countDown = 10;

	void Start() {
		InvokeRepeating("Show", 1, 1);
	}
	void Show() {
		countDown--;
		countDownText.text = "Show web view in " + countDown + "s";
		if (countDown == 0) {
			webview.SetActive(true);
			CancelInvoke();
		}
	}

	
}
