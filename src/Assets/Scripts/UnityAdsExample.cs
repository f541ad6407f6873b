/*
 * Plays a rewarded video through DXAdTool. The success callback calls
 * AdsInitialize.rewardicompleted, while the failure callback only logs. AdsInitialize is found
 * once in Awake, and nothing happens when no ad tool instance exists.
 */
using UnityEngine;

public class UnityAdsExample : MonoBehaviour
{

    AdsInitialize reward;
    void Awake()
    {
        reward = FindObjectOfType<AdsInitialize>();
    }

    public void ShowRewardedvedioAds()
    {
        if (DXAdTool.Instance != null)
        {
            DXAdTool.Instance.ShowVideo(() => {
                CompleteMethod(true, "DXAdTool");
            }, () => {
                CompleteMethod(false, "DXAdTool");
            });
        }
    }

    void CompleteMethod(bool completed, string advertiser)
    {
        Debug.Log("Closed rewarded from: " + advertiser + " -> Completed " + completed);
        if (completed)
        {
            reward.rewardicompleted();
        }
    }

    public void showunityrewardedAds()
    {
        ShowRewardedvedioAds();
    }
}
