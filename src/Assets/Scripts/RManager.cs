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
        UInt64 lape = ((UInt64)(DateTime.Now.Ticks - (Int64)lasttime) / 10000) / 1000;
        float tspong = ((int)lape - spongtime) * -1;

        float minutes2 = (int)tspong / 60;
        float minutes1 = (int)tspong / 3600;

        timespong.text = (minutes1 % 60).ToString("00") + ":" +
            (minutes2 % 60).ToString("00") + ":" +
            (tspong % 60).ToString("00");

        if (lape >= spongtime)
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
