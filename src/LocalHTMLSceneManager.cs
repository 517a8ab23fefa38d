/*
 * Shows a UniWebView with its toolbar on, loaded from a streaming-assets file named by fileName or
 * from the raw htmlText. Both paths get their view from CreateWebView.
 */
using UnityEngine;

public class LocalHTMLSceneManager : MonoBehaviour {
	public string fileName;
	public string htmlText;
	
	public void LoadFromFile() {
		UniWebView webView = CreateWebView();
		webView.url = UniWebViewHelper.streamingAssetURLForPath(fileName);
		webView.Load();
		webView.Show();
	}
	
	public void LoadFromText() {
		UniWebView webView = CreateWebView();
		webView.LoadHTMLString(htmlText, null);
		webView.Show();
	}
	
	private UniWebView CreateWebView() {
		GameObject o = GameObject.Find("WebView");
		if (o == null) {
			o = new GameObject("WebView");
		}
		
		// Reuses an existing WebView object but adds a new component on each call.
		UniWebView webView = o.AddComponent<UniWebView>();
		
		webView.toolBarShow = true;
		
		return webView;
	}
}
