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
