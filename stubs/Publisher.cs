// Stand-ins for the publisher's ad tool (DXAdTool) and ad manager (ADManager): no ad network here; a video
// plays to its end and an interstitial closes at once; tips and toasts are printed.
using UnityEngine;

public class DXAdTool : MonoBehaviour
{
    public static DXAdTool Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowVideo(System.Action onSuccess, System.Action onFail)
    {
        Debug.Log("DXAdTool: video played");
        onSuccess?.Invoke();
    }

    public void ShowInterstitial(System.Action onClose)
    {
        Debug.Log("DXAdTool: interstitial shown");
        onClose();
    }

    public void ShowTips(string text)
    {
        Debug.Log("DXAdTool tip: " + text);
    }
}

public class ADManager : MonoBehaviour
{
    public static ADManager _instance;
    public bool isGuoNei;
    public string calssl = "com.unity3d.player.UnityPlayerActivity"; // the billing plugin's Java class

    void Awake()
    {
        _instance = this;
    }

    public void androidToast(string text)
    {
        Debug.Log("toast: " + text);
    }
}
