/*
 * Keeps the menu's score and coin totals in PlayerPrefs and shows them in two Text fields. Start
 * saves the inspector values on the first run and otherwise reads the stored ones back. It then
 * unlocks the map panel once score reaches 300. Coin changes write PlayerPrefs before calling
 * UpdateScoreCoin, which rereads the stored values, so the prefs hold the real totals. The map
 * loaders store the enemy count for the next scene and pass a scene name to LoadScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; set; }
    public GameObject LockMapPanel;
    public Button lockpannel;
    LoadScene loadScene;
    public int score;
    public int coins = 100;
    public Text scoretext;
    public Text coinstext;
    public GameObject panelReward;
    public RewardManager rewardManager;
    public GameManager gameManager;

    void Start()
    {
        Instance = this;
        loadScene = FindObjectOfType<LoadScene>();
        // GetInt returns 0 for an absent key, so a missing "first" flag marks the first run and
        // the default 100 coins are saved.
        if (PlayerPrefs.GetInt("first") == 0)
        {

            PlayerPrefs.SetInt("score", score);
            PlayerPrefs.SetInt("coins", coins);
            PlayerPrefs.SetInt("first", 1);
        }
        else
        {
            score = PlayerPrefs.GetInt("score");
            coins = PlayerPrefs.GetInt("coins");
        }
        UpdateScoreCoin();

        //UnlockMaps
        if (score >= 300)
        {
            // For example, a stored score of 300 hides the lock panel and enables the button,
            // while 299 keeps both locked.
            LockMapPanel.SetActive(false);
            lockpannel.interactable = true;
        }
        else
        {
            LockMapPanel.SetActive(true);
                lockpannel.interactable = false;
        }
    }

    void Update()
    {

    }

    public void  UpdateScoreCoin()
{
    // Reads from PlayerPrefs rather than from the fields, so callers must save a changed value
    // before calling this.
    score = PlayerPrefs.GetInt("score");
    coins = PlayerPrefs.GetInt("coins");
    scoretext.text = score.ToString();
    coinstext.text = coins.ToString();
}

    public void Buyitems(int price)
    {
        coins= coins-price;
        PlayerPrefs.SetInt("coins", coins);
        UpdateScoreCoin();
    }

    public void GetCoins(int price)
    {
        coins = coins + price;
        PlayerPrefs.SetInt("coins", coins);
        UpdateScoreCoin();
    }

    public void loadSmalMap(int number)
    {
        // The next scene reads this key to set how many enemies to spawn and track.
        PlayerPrefs.SetInt("numberOfEnemies",number);
        loadScene.LoadButton("SMALLMAPPS");
    }

    public void loadGianMap(int number)
    {
        PlayerPrefs.SetInt("numberOfEnemies", number);
        loadScene.LoadButton("SWS_IslandDemo");
    }

    public void onClickVideoGetCoin()
    {
        if (DXAdTool.Instance != null)
        {
            // Coins are granted only from the video's success callback. Without an ad tool
            // instance they are granted at once.
            DXAdTool.Instance.ShowVideo(() => {
                GetCoins(500);
            }, null);
        }
        else
        {
            GetCoins(500);
        }
    }
}
