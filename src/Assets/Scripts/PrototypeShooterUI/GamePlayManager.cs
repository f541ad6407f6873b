/*
 * Tracks the enemies left and the kills in a match, and ends it with a win or finish panel. The
 * starting count comes from the numberOfEnemies pref set before the scene loaded. addKilled counts
 * a player kill and EnemiesDeath counts any other death. Both then call GameIsFinish. The isEnd
 * flag lets the end sequence run once, and GetCoins adds the match rewards to the stored totals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour
{
    public GameObject input;
   
    int numberOfEnemies;
    int numberOfEnemiesMax;
    public bool isFineshed;
    public GameObject finishPanel;
    public GameObject WinPanel;
    public int Killed;
    public Text enemiesAlive;
    public Text enemiesMax;
    public Text Killed1;
    public Text playerKilled;
    public int coins;
    public int score;
    public Text coinstext;
    public Text scoretext;
    /// <summary>
    /// Set on the first ending, so later GameIsFinish calls return early and rewards are paid only
    /// once.
    /// </summary>
    bool isEnd;
   

    void Start()
    {
        numberOfEnemies = PlayerPrefs.GetInt("numberOfEnemies");
        numberOfEnemiesMax = PlayerPrefs.GetInt("numberOfEnemies");
        enemiesAlive.text = numberOfEnemies.ToString();
        enemiesMax.text = numberOfEnemiesMax.ToString();
        isEnd = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void addKilled()
    {
        Killed++;
        numberOfEnemies--;
        Killed1.text = Killed.ToString();
        playerKilled.text = Killed.ToString();
        enemiesAlive.text = numberOfEnemies.ToString();
        GameIsFinish();
    }

    public void EnemiesDeath()
    {
        numberOfEnemies--;
        enemiesAlive.text = numberOfEnemies.ToString();
        GameIsFinish();
    }

    public void GameIsFinish()
    {
        Debug.Log("GameIsFinish");
        // Win path: the win panel shows now, and WaitWin swaps it for the finish panel two seconds
        // later.
        if (numberOfEnemies <= 0)
        {
            if (isEnd) return;
            isEnd = true;
            StartCoroutine(WaitWin(2f));
            input.SetActive(false);
            WinPanel.SetActive(true);
            GetCoins();
            isFineshed = true;

        }
        else
        {

            // Reached only while enemies remain. It ends the match straight to the finish panel if
            // isFineshed has already been set true.
            if (isFineshed)
            {
                if (isEnd) return;
                isEnd = true;
                input.SetActive(false);
                finishPanel.SetActive(true);
                GetCoins();
            }
        }
    }

    void CompleteMethod(bool completed, string advertiser)
    {
        Debug.Log("Closed rewarded from: " + advertiser + " -> Completed " + completed);
    }

    IEnumerator WaitWin(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        finishPanel.SetActive(true);
        WinPanel.SetActive(false);
        Debug.Log("damage safe zone");
    }

    public void GetCoins()
    {
        int backupscore = PlayerPrefs.GetInt("score");
        int backupcoins = PlayerPrefs.GetInt("coins");
        
        // Shows only this match's earnings. For example, 3 kills show 30 coins and 300 score.
        coins = Killed * 10;
        
        score = Killed * 100;
        coinstext.text = coins.ToString();
        scoretext.text = score.ToString();

        // The saved totals read on entry are then added, so 100 stored coins become 130 before
        // being written back.
        coins = coins + backupcoins;
        score = score + backupscore;

        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.SetInt("score", score);
    }
}
