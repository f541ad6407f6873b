/*
 * Runs a cooldown for the spong button. A start time in ticks is saved as a string in PlayerPrefs,
 * and each frame the seconds left out of spongtime are shown as hh:mm:ss while the button stays
 * disabled. The first Start and every ResetReward save the current time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RManager : MonoBehaviour
{
    public int characterselected;
    private UInt64 lasttime;
    private UInt64 timesaved;
    public Button spong;
    public Text timespong;
    public float spongtime;

    void Start()
    {
        // The time key is written only when chacater is missing, so later starts keep the saved
        // start time.
        if (!PlayerPrefs.HasKey("chacater"))
        {
            PlayerPrefs.SetInt("chacater", 0);
            timesaved = (UInt64)DateTime.Now.Ticks;
            PlayerPrefs.SetString("time", timesaved.ToString());
        }
        //chargetime
        lasttime = UInt64.Parse(PlayerPrefs.GetString("time"));
        characterselected = PlayerPrefs.GetInt("chacater");
    }

    void Update()
    {
        // Dividing ticks by TicksPerSecond gives whole seconds. With spongtime 300 and 120 s
        // elapsed, timeLeft is 180 and the label reads 00:03:00.
        UInt64 elapsed = (UInt64)(DateTime.Now.Ticks - (Int64)lasttime) / TimeSpan.TicksPerSecond;
        float timeLeft = ((int)elapsed - spongtime) * -1;

        float minutes = (int)timeLeft / 60;
        float hours = (int)timeLeft / 3600;

        timespong.text = (hours % 60).ToString("00") + ":" +
            (minutes % 60).ToString("00") + ":" +
            (timeLeft % 60).ToString("00");

        if (elapsed >= spongtime)
        {
            spong.interactable = true;
            timespong.enabled = false;
        }
        else
        {
            spong.interactable = false;
            timespong.enabled = true;
        }

    }

    public void ResetReward()
    {
        PlayerPrefs.SetInt("chacater", 0);
        timesaved = (UInt64)DateTime.Now.Ticks;
        PlayerPrefs.SetString("time", timesaved.ToString());
        //chargetime
        lasttime = UInt64.Parse(PlayerPrefs.GetString("time"));
        characterselected = PlayerPrefs.GetInt("chacater");
    }
}
