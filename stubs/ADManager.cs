// Stand-in for the game's ad service, which is not rebuilt: it shows its toasts, videos and
// interstitials on the output, and a rewarded video always plays to the end.
using UnityEngine;

public class ADManager
{
    public static ADManager _instance = new ADManager();

    public void androidToast(string text)
    {
        Debug.Log("Toast: " + text);
    }
    public void showVideo(System.Action onFinished, System.Action onFailed)
    {
        Debug.Log("Rewarded video watched to the end");
        onFinished();
    }
    public void ShowInsetjg(float seconds)
    {
        Debug.Log("Interstitial ad (" + seconds + " s)");
    }
    public void showInsert()
    {
        Debug.Log("Interstitial ad");
    }
}
