// Stand-in for the ad service: it shows no ad. An interstitial is only reported; a rewarded ad is
// reported as watched to the end and, with state 2, hands its reward to the shop object.
using UnityEngine;

public class UIData : MonoBehaviour
{
    public static UIData _Instance;
    public int guanggaostate;
    public GameObject shop;

    void Awake()
    {
        _Instance = this;
    }

    public void ShowAd() => Debug.Log("Ad: interstitial shown");

    public void ShowAdXX()
    {
        Debug.Log("Ad: rewarded ad shown and watched to the end");
        if (guanggaostate == 2) shop.SendMessage("successgetcash");
    }
}
