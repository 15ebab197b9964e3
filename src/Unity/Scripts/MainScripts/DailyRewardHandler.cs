/*
 * Runs a six-step daily coin reward stored in PlayerPrefs, where PlayDate holds the last claim
 * time and Day the next step to pay. Start activates the matching day object and then either shows
 * the collect button, when a full day has passed, or starts a once-per-second countdown. A claim
 * adds 100, 150, 200, 250, 400 or 600 coins to TotalCoins, advances Day (wrapping from 6 back to
 * 1), resets PlayDate to now and restarts the countdown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardHandler : MonoBehaviour
{
    public GameObject Day1,Day2,Day3,Day4,Day5,Day6, MainPanel, DailyRewardPanel, CoinsRewardedPanel, CollectDailyRewardObj;
    public Text RewardInNext, CoinsRewardedText,MainTotalCoins;
    DateTime newDate;
    DateTime oldDate;
    bool IsRewardReady;
    void Start()
    {
        // On the first run the claim time is set to now, so the first reward only becomes ready a
        // full day after the game is first opened.
        if (!PlayerPrefs.HasKey("PlayDate"))
        {
            PlayerPrefs.SetString("PlayDate", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
        }
        if (!PlayerPrefs.HasKey("Day"))
        {
            PlayerPrefs.SetInt("Day", 1);
        }

        // oldDate is the base for every elapsed-time check until a claim replaces it.
        oldDate = Convert.ToDateTime(PlayerPrefs.GetString("PlayDate"));

        // Only the current day's object is activated; a Day value outside 1 to 6 activates none of
        // them.
        if(PlayerPrefs.GetInt("Day")==1)
        {
            Day1.SetActive(true);
        }else if(PlayerPrefs.GetInt("Day") == 2)
        {
            Day2.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Day") == 3)
        {
            Day3.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Day") == 4)
        {
            Day4.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Day") == 5)
        {
            Day5.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Day") == 6)
        {
            Day6.SetActive(true);
        }

        TimeSpan span = System.DateTime.Now.Subtract(oldDate);
        // span.Days counts whole days only, so after 23 hours 59 minutes the countdown still runs.
        if (span.Days >= 1)
        {
            CollectDailyRewardObj.SetActive(true);
           RewardInNext.text = " -- : -- : -- ";
            IsRewardReady = true;
        }
        else
        {
            IsRewardReady = false;
            StartCoroutine("Counting");
            CollectDailyRewardObj.SetActive(false);
        }
    }
    IEnumerator Counting()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            if (!IsRewardReady)
            {
                TimeSpan span = System.DateTime.Now.Subtract(oldDate);
                // Shows the remaining time by subtracting each field of the elapsed time: with 2 h
                // 15 min 30 s elapsed it shows 21 : 44 : 30.
                RewardInNext.text = (23 - span.Hours).ToString() + " : " + (59 - span.Minutes).ToString() + " : " + (60 - span.Seconds).ToString();
                // Once a day has passed, the button appears and the coroutine ends, so only a
                // claim starts the next countdown.
                if (span.Days >= 1)
                {
                    CollectDailyRewardObj.SetActive(true);
                    RewardInNext.text = " -- : -- : -- ";
                    IsRewardReady = true;
                    yield break;
                }
            }
        }
    }
    public void OnDailyCoinsReward()
    {
        SoundManager.Instance.PlaySfx("ClickSfx");
        MainPanel.SetActive(false);
        DailyRewardPanel.SetActive(true);
    }
   public void CollectDailyReward()
    {

        Debug.Log("New Reward!");
        PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now));
        if (PlayerPrefs.GetInt("Day") == 1)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 100);
            PlayerPrefs.SetInt("Day", 2);
            Day1.SetActive(false);
            Day2.SetActive(true);
            CoinsRewardedText.text = "100 Coins Rewarded";
        }
        else if (PlayerPrefs.GetInt("Day") == 2)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 150);
            PlayerPrefs.SetInt("Day", 3);
            Day2.SetActive(false);
            Day3.SetActive(true);
            CoinsRewardedText.text = "150 Coins Rewarded";
        }
        else if (PlayerPrefs.GetInt("Day") == 3)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 200);
            PlayerPrefs.SetInt("Day", 4);
            Day3.SetActive(false);
            Day4.SetActive(true);
            CoinsRewardedText.text = "200 Coins Rewarded";
        }
        else if (PlayerPrefs.GetInt("Day") == 4)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 250);
            PlayerPrefs.SetInt("Day", 5);
            Day4.SetActive(false);
            Day5.SetActive(true);
            CoinsRewardedText.text = "250 Coins Rewarded";
        }
        else if (PlayerPrefs.GetInt("Day") == 5)
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 400);
            PlayerPrefs.SetInt("Day", 6);
            Day5.SetActive(false);
            Day6.SetActive(true);
            CoinsRewardedText.text = "400 Coins Rewarded";
        }
        else if (PlayerPrefs.GetInt("Day") == 6)
        {
            // Day 6 pays the most and sets Day back to 1.
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + 600);
            CoinsRewardedText.text = "600 Coins Rewarded";
            PlayerPrefs.SetInt("Day", 1);
            Day6.SetActive(false);
            Day1.SetActive(true);
        }
        // Refreshes the main-screen total from the saved value, which now includes this reward.
        MainTotalCoins.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        oldDate = Convert.ToDateTime(PlayerPrefs.GetString("PlayDate"));
        CollectDailyRewardObj.SetActive(false);
        // The flag is reset before Counting starts, so the countdown text updates again from the
        // new claim time.
        IsRewardReady = false;
        StartCoroutine("Counting");
        CoinsRewardedPanel.SetActive(true);
        // The reward message panel hides itself after two seconds through CoinsRewarded.
        Invoke("CoinsRewarded", 2);
        SoundManager.Instance.PlaySfx("UpgradedSfx");
    }
    void CoinsRewarded()
    {
        CoinsRewardedPanel.SetActive(false);
    }
    public void BackToMain()
    {
        SoundManager.Instance.PlaySfx("BackSfx");
        MainPanel.SetActive(true);
        DailyRewardPanel.SetActive(false);
    }
}
