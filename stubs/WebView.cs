// Stand-in for the outside web-view plug-in (no web page is shown here): keeps the margins and the
// address, and makes the WebViewObject that stands for the open page, with the address as its text.
using UnityEngine;
using UnityEngine.UI;

public class WebView : MonoBehaviour
{
    public int left, top, right, bottom;
    public string url;
    private GameObject page;

    public void Init(int left, int top, int right, int bottom)
    {
        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;
        page = new GameObject("WebViewObject");
        page.AddComponent<Text>();
    }

    public void Load(string url)
    {
        this.url = url;
        page.GetComponent<Text>().text = url;
    }
}
