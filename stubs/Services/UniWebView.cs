// Stand-in for the UniWebView plug-in, a browser: it loads a page from a file URL or from text and,
// when shown, prints `webview <url or "html">: <the page's title>`.
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
    public string url;
    public bool toolBarShow;
    string source, page;

    public void Load()
    {
        source = url;
        string file = new Uri(url).LocalPath;
        page = File.Exists(file) ? File.ReadAllText(file) : "";
    }

    public void LoadHTMLString(string htmlString, string baseUrl)
    {
        source = "html";
        page = htmlString;
    }

    public void Show()
    {
        Match title = Regex.Match(page ?? "", "<title>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        EngineHost.Print($"webview {source}: {title.Groups[1].Value.Trim()}");
    }
}

public static class UniWebViewHelper
{
    /// <summary>A file URL under StreamingAssets beside the program.</summary>
    public static string streamingAssetURLForPath(string path) => new Uri(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", path)).AbsoluteUri;
}
