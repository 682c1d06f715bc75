// Stand-in for the Ultimate Mobile plug-in's ad manager (an ad service; not its code): banners and interstitials
// are printed lines, nothing is fetched.
using UnityEngine;

public class UM_AdManager : SA_Singleton<UM_AdManager>
{
    int _lastBannerId;

    public void Init() => System.Console.WriteLine("[ad] ad manager initialised");

    /// <summary>A new banner id each call.</summary>
    public int CreateAdBanner(TextAnchor anchor)
    {
        System.Console.WriteLine("[ad] banner " + ++_lastBannerId + " created at " + anchor);
        return _lastBannerId;
    }

    public void ShowBanner(int id) => System.Console.WriteLine("[ad] banner " + id + " shown");
    public void HideBanner(int id) => System.Console.WriteLine("[ad] banner " + id + " hidden");
    public void RefreshBanner(int id) => System.Console.WriteLine("[ad] banner " + id + " refreshed");
    public void StartInterstitialAd() => System.Console.WriteLine("[ad] interstitial shown");
}
