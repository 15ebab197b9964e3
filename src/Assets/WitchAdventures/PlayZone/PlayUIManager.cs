/*
 * Runs the play scene's UI and its flow through each session. Awake loads the level prefab that
 * matches the current stage and level from Resources. The class then handles pause, game over with
 * coin or video resume, and level completion. Coin tallies chain DOText tweens through OnComplete
 * callbacks and write TotalCoins and progress to PlayerPrefs. Tallies that run while timeScale is
 * 0 first set DOTween.defaultTimeScaleIndependent and reset it at the end of their chain. Rewarded
 * ads record their purpose in GameManager.PlaySceneWatchingRewardedAdFor before they are
 * requested.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayUIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. PlayerController uses it to add picked-up coins.
    /// </summary>
    public static PlayUIManager instance;
    public GameObject LevelCompleteTitleObj, StageCompleteTitleObj;
    public GameObject PlayPanel, PausePanel, GameOverPanel, GameOverResumePanel, GameOverFinalPanel, GameOverResumeResultPanel, CompletePanel, LoadingPanel,
        GameOverResumeCoinBtn, GameOverResumeVideoBtn, NextButton, LevelCompleteHome, LevelCompleteFeedback, GameOverHome, GameOverFeedback, GameOverRestart, DoubleCoinsVideoResultPanel, DoubleTheCoinsHolder;

    public Text CurrentStageText, CurrentLevelText, CoinsText, GameOverResumeSuccessText, CantGameOverResumeText, WaveStatsText, LevelCompleteCoinsText,
        PreviousCoinsText, TotalCoinsText, GameOverCoinsText, GameOverPreviousCoinsText, GameOverTotalCoinsText, GameOverResumeWithCoinsAmountText, DoubleCoinsVideoResultText;


    public GameObject PlayerWitch;
    /// <summary>
    /// When true, the Debug numbers choose the level prefab, but the stage and level texts still
    /// show the GameManager values.
    /// </summary>
    public bool isdebug; //for simulation
    //for simulation
    [Range(1,5)]
    public int DebugStageNumber = 1;
    [Range(1,10)]
    public int DebugStageLevelNumber = 1;

    public int GameOverResumeWithCoinsAmount = 250;

    /// <summary>
    /// Coins collected in this run. It starts at 0 on each scene load and is added to TotalCoins
    /// only by the end-of-level tallies.
    /// </summary>
    int LevelCoins;

    void Awake() {
        instance = this;
        // Time.timeScale is global and lasts across scene loads, so a pause or game over from the
        // previous run is undone here.
        Time.timeScale = 1;
        if(isdebug==true) {
            // For example, stage 2 level 7 loads the resource named "Stage2Level7".
            Instantiate(Resources.Load("Stage"+DebugStageNumber.ToString()+"Level"+DebugStageLevelNumber.ToString()));
        } else {
            Instantiate(Resources.Load("Stage" + GameManager.CurrentStage.ToString() + "Level" + GameManager.CurrentStageLevel.ToString()));
        }

        CurrentStageText.text = "Stage: " + GameManager.CurrentStage.ToString();
        CurrentLevelText.text = "Level: " + GameManager.CurrentStageLevel.ToString();
        // The "00" placeholder stays until the first coin, after which the number shows unpadded,
        // for example "Coins: 1".
        CoinsText.text = "Coins: 00";
        GameOverResumeWithCoinsAmountText.text = GameOverResumeWithCoinsAmount.ToString();

        AdsManager.Instance.HideBanner();
        AdsManager.Instance.HideBanner();
    }

    // Start is called before the first frame update
    void Start() {
    }

    public void WaveTextFun() {
        WaveStatsText.text = "";
        WaveStatsText.gameObject.SetActive(false);
    }

    public void OnPauseClick() {
        // Freezes scaled time, which stops tweens and WaitForSeconds until OnResumeClick sets it
        // back to 1.
        Time.timeScale = 0;
        PlayPanel.SetActive(false);
        PausePanel.SetActive(true);
        SoundManager.Instance.PlaySfx("ClickSfx");
    }

    public void OnResumeClick() {
        Time.timeScale = 1;
        PlayPanel.SetActive(true);
        PausePanel.SetActive(false);
        SoundManager.Instance.PlaySfx("ClickSfx");
    }

    public void OnRestartClick() {
        SoundManager.Instance.PlaySfx("ClickSfx");
        LoadingPanel.SetActive(true);
        SceneManager.LoadScene("PlayZone");
    }

    public void OnHomeClick() {
        SoundManager.Instance.PlaySfx("ClickSfx");
        if(CompletePanel.activeInHierarchy) {
            // The flag is set only when Home is pressed from the completion panel.
            GameManager.CameFromPlayZone = true;
        }
        LoadingPanel.SetActive(true);
        SceneManager.LoadScene("MainZone");
    }

    /// <summary>
    /// Reloads the same scene. The next level loads because OnCountingComplete has already advanced
    /// GameManager's stage or level.
    /// </summary>
    public void OnNextClick() {
        SoundManager.Instance.PlaySfx("ClickSfx");
        LoadingPanel.SetActive(true);
        SceneManager.LoadScene("PlayZone");
    }

    /// <summary>
    /// Does nothing once the completion panel is showing. WaitForSecondsRealtime lets the
    /// one-second delay pass while timeScale is 0.
    /// </summary>
    public IEnumerator OnGameOver() {
        if(!CompletePanel.activeInHierarchy) {
            Time.timeScale = 0;
            AdsManager.Instance.ShowInterstitial();
            yield return new WaitForSecondsRealtime(1f);
            GameOverPanel.SetActive(true);
            // The resume panel appears while at least one resume option is unused, and each used
            // option's button is hidden. Only after both are used does the code go straight to
            // GameOverFinal.
            if(GameManager.IsResumedWithCoins == false || GameManager.IsResumedWithVideo == false) {
                GameOverResumePanel.SetActive(true);
                if(GameManager.IsResumedWithCoins) {
                    GameOverResumeCoinBtn.SetActive(false);
                } else {
                    GameOverResumeCoinBtn.SetActive(true);
                }
                if(GameManager.IsResumedWithVideo) {
                    GameOverResumeVideoBtn.SetActive(false);
                } else {
                    GameOverResumeVideoBtn.SetActive(true);
                }
            } else {
                GameOverFinal();
            }
        }
    }

    public void CloseGameOverResume() {
        GameOverFinal();
    }

    public void GameOverResumeCoinsClick(){
        // For example, with 300 coins and a cost of 250, 50 remain and the countdown starts. With
        // 200 coins the "Not Enough Coins" message shows and nothing is deducted.
        if(PlayerPrefs.GetInt("TotalCoins") >= GameOverResumeWithCoinsAmount) {
            GameManager.IsResumedWithCoins = true;
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - GameOverResumeWithCoinsAmount);
            StartCoroutine("GameOverResumeSuccess");
        } else {
            StartCoroutine("CantGameOverResume", "Not Enough Coins");
        }
    }

    public void GameOverResumeVideoClick() {
        // Records the purpose of the reward before the ad is requested.
        GameManager.PlaySceneWatchingRewardedAdFor = "ResumeGame";
        AdsManager.Instance.ShowRewardedVideoAd();
    }

    public void GameOverFinal() {
        AdsManager.Instance.ShowSmartBannerAtBottom();
        GameOverResumePanel.SetActive(false);
        GameOverFinalPanel.SetActive(true);
        // Set before the DOText tweens are created, so they run while timeScale is 0. The chain
        // goes level coins, then the previous total, then the new total, then OnCountingGameOver.
        DOTween.defaultTimeScaleIndependent = true;
        GameOverCoinsText.DOText(LevelCoins.ToString(), 1, true, ScrambleMode.Numerals, null).OnComplete(GameOverCountPreviousCoins);
        GameOverCoinsText.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SfxVolume");
        GameOverCoinsText.GetComponent<AudioSource>().Play();
    }

    void GameOverCountPreviousCoins() {
        GameOverPreviousCoinsText.DOText(PlayerPrefs.GetInt("TotalCoins").ToString(), 1, true, ScrambleMode.Numerals, null).OnComplete(GameOverCountTotal);
    }

    void GameOverCountTotal() {
        // LevelCoins goes into the stored total before the new total is shown. For example, 40
        // stored plus 100 collected shows 140.
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevelCoins);
        GameOverTotalCoinsText.DOText(PlayerPrefs.GetInt("TotalCoins").ToString(), 1, true, ScrambleMode.Numerals, null).OnComplete(OnCountingGameOver);
    }

    void OnCountingGameOver() {
        GameOverCoinsText.GetComponent<AudioSource>().Stop();
        GameOverHome.SetActive(true);
        GameOverRestart.SetActive(true);
        GameOverFeedback.SetActive(true);
        // The end of the game-over chain restores the default, so later tweens follow timeScale
        // again.
        DOTween.defaultTimeScaleIndependent = false;
    }

    public IEnumerator CantGameOverResume(string reason) {
        GameOverResumeResultPanel.SetActive(true);
        CantGameOverResumeText.gameObject.SetActive(true);
        CantGameOverResumeText.text = reason;
        yield return new WaitForSecondsRealtime(2f);
        GameOverResumeResultPanel.SetActive(false);
        CantGameOverResumeText.gameObject.SetActive(false);
        // After two real seconds the message hides and scaled time runs again.
        Time.timeScale = 1;
    }

    public IEnumerator GameOverResumeSuccess() {
        // Every wait uses real time because timeScale is still 0 from OnGameOver. Time resumes
        // only after the four-second countdown.
        DOTween.defaultTimeScaleIndependent = true;
        GameOverPanel.SetActive(false);
        GameOverResumePanel.SetActive(false);
        PlayerWitch.transform.position = new Vector2(-5.4f,0.3f);
        PlayerWitch.SetActive(true);
        // ResumeCo runs up to its first wait at once, so layer collisions are ignored from here
        // on. Its scaled waits start counting only when timeScale returns to 1.
        PlayerWitch.GetComponent<PlayerController>().StartCoroutine("ResumeCo");
        GameOverResumeResultPanel.SetActive(true);
        GameOverResumeSuccessText.gameObject.SetActive(true);
        GameOverResumeSuccessText.text = "Back In Game 3";
        GameOverResumeSuccessText.transform.DOShakeScale(0.5f, 0.5f, 10, 90, true);
        yield return new WaitForSecondsRealtime(1f);
        GameOverResumeSuccessText.text = "Back In Game 2";
        GameOverResumeSuccessText.transform.DOShakeScale(0.5f, 0.5f, 10, 90, true);
        yield return new WaitForSecondsRealtime(1f);
        GameOverResumeSuccessText.text = "Back In Game 1";
        GameOverResumeSuccessText.transform.DOShakeScale(0.5f, 0.5f, 10, 90, true);
        yield return new WaitForSecondsRealtime(1f);
        GameOverResumeSuccessText.text = "Let's GO";
        GameOverResumeSuccessText.transform.DOShakeScale(0.5f, 0.5f, 10, 90, true);
        yield return new WaitForSecondsRealtime(1f);
        GameOverResumeResultPanel.SetActive(false);
        GameOverResumeSuccessText.gameObject.SetActive(false);
        GameOverPanel.SetActive(false);
        PlayPanel.SetActive(true);
        Time.timeScale = 1;
        DOTween.defaultTimeScaleIndependent = false;
    }

    public void OnStageLevelComplete() {
        Time.timeScale = 1;
        PlayPanel.SetActive(false);
        AdsManager.Instance.ShowSmartBannerAtBottom();
        AdsManager.Instance.ShowUnityAd();
        CompletePanel.SetActive(true);
        DOTween.defaultTimeScaleIndependent = true;
        // Begins the chain of level coins, then CountPreviousCoins, then CountTotal, then
        // OnCountingComplete, each started from the previous tween's OnComplete.
        LevelCompleteCoinsText.DOText(LevelCoins.ToString(), 1, true, ScrambleMode.Numerals, null).OnComplete(CountPreviousCoins);
        LevelCompleteCoinsText.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SfxVolume");
        LevelCompleteCoinsText.GetComponent<AudioSource>().Play();
        Instantiate(Resources.Load("FireWorks"));
    }

    void CountPreviousCoins() {
        PreviousCoinsText.DOText(PlayerPrefs.GetInt("TotalCoins").ToString(), 1, true, ScrambleMode.Numerals, null).OnComplete(CountTotal);
    }

    void CountTotal() {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevelCoins);
        TotalCoinsText.DOText(PlayerPrefs.GetInt("TotalCoins").ToString(), 1, true, ScrambleMode.Numerals, null).OnComplete(OnCountingComplete);
    }

    void OnCountingComplete() {
        
        LevelCompleteCoinsText.GetComponent<AudioSource>().Stop();
        LevelCompleteHome.SetActive(true);
        LevelCompleteFeedback.SetActive(true);
        NextButton.SetActive(true);
        // Levels 1 to 9 are marked completed and the next level is unlocked. Level 10 marks the
        // stage completed and, for stages 1 to 4, unlocks the next stage. For example, stage 2
        // level 10 writes "Stage2Level10IsCompleted" and "Stage2IsCompleted", moves CurrentStage
        // to 3 and writes "Stage3IsUnlocked".
        if (GameManager.CurrentStageLevel < 10) {
            PlayerPrefs.SetString("Stage" + GameManager.CurrentStage.ToString() + "Level" + GameManager.CurrentStageLevel.ToString() + "IsCompleted", "Yes");
            GameManager.CurrentStageLevel = GameManager.CurrentStageLevel + 1;
            PlayerPrefs.SetString("Stage" + GameManager.CurrentStage.ToString() + "Level" + GameManager.CurrentStageLevel.ToString() + "IsUnlocked", "Yes");
            LevelCompleteTitleObj.SetActive(true);
        } else {
            StageCompleteTitleObj.SetActive(true);
            PlayerPrefs.SetString("Stage" + GameManager.CurrentStage.ToString() + "Level" + GameManager.CurrentStageLevel.ToString() + "IsCompleted", "Yes");
            if (GameManager.CurrentStage < 5) {
                PlayerPrefs.SetString("Stage" + GameManager.CurrentStage.ToString() + "IsCompleted", "Yes");
                GameManager.CurrentStage = GameManager.CurrentStage + 1;
                PlayerPrefs.SetString("Stage" + GameManager.CurrentStage.ToString() + "IsUnlocked", "Yes");
            } else {
                PlayerPrefs.SetString("Stage" + GameManager.CurrentStage.ToString() + "IsCompleted", "Yes");
            }
            // After level 10 the Next button is hidden, even on stages 1 to 4.
            NextButton.SetActive(false);
        }
        // The double-coins offer appears only after the tally has written TotalCoins.
        DoubleTheCoinsHolder.SetActive(true);
        DOTween.defaultTimeScaleIndependent = false;
    }

    public void UpdateCoins(int coins) {
        // Adds coins to the run total and refreshes the on-screen count.
        LevelCoins = LevelCoins + coins;
        CoinsText.text = "Coins: " + LevelCoins.ToString();
    }

    public void DoubleTheCoins() {
        GameManager.PlaySceneWatchingRewardedAdFor = "DoubleCoins";
        AdsManager.Instance.ShowRewardedVideoAd();
    }

    public IEnumerator DoubleCoinsNotRewarded(string reason) {
        // Shows the given reason for two real seconds.
        DoubleCoinsVideoResultPanel.SetActive(true);
        DoubleCoinsVideoResultText.text = reason;
        yield return new WaitForSecondsRealtime(2f);
        DoubleCoinsVideoResultPanel.SetActive(false);
    }

    public void RewardingDoubleCoins() {
        // Hides the offer before the tally starts.
        DoubleTheCoinsHolder.SetActive(false);
        DOTween.defaultTimeScaleIndependent = true;
        // Shows twice the level coins, but the total gains only LevelCoins more, because
        // CountTotal has already added them once. For example, 30 coins shows 60, and TotalCoins
        // ends 60 above its value before the level.
        LevelCompleteCoinsText.DOText((LevelCoins*2).ToString(), 1, true, ScrambleMode.Numerals, null).OnComplete(DoubleCoinsCountTotalCoinsNow);
        LevelCompleteCoinsText.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("SfxVolume");
        LevelCompleteCoinsText.GetComponent<AudioSource>().Play();
    }

    void DoubleCoinsCountTotalCoinsNow() {
        PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + LevelCoins);
        TotalCoinsText.DOText(PlayerPrefs.GetInt("TotalCoins").ToString(), 1, true, ScrambleMode.Numerals, null).OnComplete(OnDoubleCoinsCountingComplete);
    }

    void OnDoubleCoinsCountingComplete() {
        LevelCompleteCoinsText.GetComponent<AudioSource>().Stop();
        DOTween.defaultTimeScaleIndependent = false;
    }

    public void RateUs() {
        RateUsAndMoreGames.Instance.OpenRateUs();
    }
}
