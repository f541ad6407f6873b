/*
 * Shows an interstitial ad through DXAdTool unless the player has bought ad removal. It also
 * grants a 50-coin reward by filling the reward panel and adding the coins through GameManager;
 * the other handlers only write to the log.
 */
using UnityEngine;

public class AdsInitialize : MonoBehaviour
{
    public GameObject panelReward;
    public RewardManager rewardManager;
    public GameManager gameManager;

    void Awake()
    {
    
    }

    void Start()
    {
        
    }

    public void ShowInterstitial()
    {
        // The ad is skipped whenever a pay_noad key has been saved, whatever its value.
        if(PlayerPrefs.HasKey("pay_noad"))
        {
        }else
        {
            DXAdTool.Instance.ShowInterstitial(() => {
                InterstitialClosed("DXAdTool");
            });
        }
    }

    void InterstitialClosed(string advertiser)
    {
        Debug.Log("Interstitial closed from: " + advertiser + " -> Resume Game ");
    }

    public void rewardicompleted()
    {
        rewardManager.SetPurshase("Icon_Coins_Large", "50");
        panelReward.SetActive(true);
        gameManager.GetCoins(50);
    }

    public void ShowRewarded()
    {
        Debug.Log("Rewarded ad has completed. The user should be rewarded now.");
    }

    void CompleteMethod(bool completed, string advertiser)
    {
        Debug.Log("Closed rewarded from: " + advertiser + " -> Completed " + completed);
    }
}
