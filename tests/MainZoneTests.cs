using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainZoneTests : GameTest
{
    [Fact]
    public void FirstLaunchSavesStartingDataOnce()
    {
        // First launch writes the starting data: 100 coins, stage 1 open, the simple fire, full
        // sfx volume.
        Assert.Equal(100, Coins);
        Assert.Equal("Yes", PlayerPrefs.GetString("Stage1IsUnlocked"));
        Assert.Equal("No", PlayerPrefs.GetString("Stage2Level1IsCompleted"));
        Assert.Equal(150, PlayerPrefs.GetInt("Hat3Price"));
        Assert.Equal("SimpleFire", PlayerPrefs.GetString("CurrentWitchFire"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("SfxVolume"));
        // One of five stages is unlocked.
        Assert.Equal("01/05", Main.TotalStagesUnlockedText.text);
        // A reload must keep the changed value, not write the starting data again.
        PlayerPrefs.SetInt("TotalCoins", 7);
        Reload();
        Assert.Equal(7, Coins);
        // Only one GameManager survives the reload.
        Assert.Equal(1, Count("GameManager"));
        Assert.Equal("7", Main.TotalCoinsText[0].text);
    }

    [Fact]
    public void MenusOpenAndBackReturns()
    {
        Tap(Main.OnTapToPlayClick);
        Assert.False(Shown("TapToPlayObj"));
        Tap(Main.OnSettingsClick);
        Assert.True(Shown("SettingsPanel") && !Shown("MainPanel"));
        Tap(() => Main.BackFrom("SettingsPanel"));
        Assert.True(Shown("MainPanel") && !Shown("SettingsPanel"));
        // Sounds are logged to the console as "[sound] Name".
        Assert.Contains("[sound] BackSfx", Heard());
        Tap(Main.OnUpgradeClick);
        Tap(Main.OnMagicHatClick);
        Assert.True(Shown("HatsUpgradeHolderObj") && !Shown("UpgradesBtnsHolderObj"));
        // Back from the upgrade panel goes up one level: hats to the buttons, then the buttons to
        // the main panel.
        Tap(() => Main.BackFrom("UpgradePanel"));
        Assert.True(Shown("UpgradesBtnsHolderObj") && !Shown("FeaturesUpgradeHolderObj"));
        Tap(() => Main.BackFrom("UpgradePanel"));
        Assert.True(Shown("MainPanel") && !Shown("UpgradePanel"));
        Tap(Main.OnStoreClick);
        Tap(() => Main.BackFrom("IAPPanel"));
        Assert.True(Shown("MainPanel"));
    }

    [Fact]
    public void SettingsVolumesAreSavedAndUsed()
    {
        Tap(Main.OnTapToPlayClick);
        Tap(Main.OnSettingsClick);
        Tap(() => Main.SetMusicVol(0.25f));
        Tap(() => Main.SetSfxVol(0.5f));
        // Clears the earlier output, so only the back sound is checked.
        Heard();
        Tap(() => Main.BackFrom("SettingsPanel"));
        Assert.Contains("[sound] BackSfx at volume 0.5", Heard());
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("MusicVolume"));
        Reload();
        Assert.Equal(0.25f, Main.MusicSlider.value);
        Assert.Equal(0.5f, Main.SfxSlider.value);
    }

    [Fact]
    public void StageSelectShowsTheStoryLineOnce()
    {
        Tap(Main.OnTapToPlayClick);
        Tap(Main.OnMainPlayClick);
        Tap(() => Main.OnStageSelected(1));
        // The story panel's child is named by stage number.
        Assert.True(Main.StoryLinePanel.transform.Find("1").gameObject.activeInHierarchy);
        Tap(Main.OnStoryLineNextClick);
        Assert.True(Shown("StageLevels (1)") && !Shown("StoryLinePanel"));
        // This flag makes the second pick of the stage skip the story line.
        Assert.Equal("Yes", PlayerPrefs.GetString("Stage1ArtBoardShown"));
        Tap(() => Main.BackFrom("StagesLevels"));
        Assert.True(Shown("StagesPanel") && !Shown("StageLevels (1)"));
        Tap(() => Main.OnStageSelected(1));
        Assert.True(Shown("StageLevels (1)") && !Shown("StoryLinePanel"));
    }

    [Fact]
    public void LevelSelectLoadsThePlayZone()
    {
        Tap(Main.OnTapToPlayClick);
        Tap(Main.OnMainPlayClick);
        Tap(() => Main.OnStageSelected(1));
        Tap(Main.OnStoryLineNextClick);
        Tap(() => Main.OnStageLevelSelected(1));
        // At 0.6 s the loading text runs but the scene has not changed. By 1.6 s it has.
        Wait(0.6f);
        Assert.Equal("Loading .", TextOf("LoadingText"));
        Assert.Equal("MainZone", SceneManager.GetActiveScene().name);
        Wait(1);
        Assert.Equal("PlayZone", SceneManager.GetActiveScene().name);
        Assert.Equal("Level: 1", TextOf("CurrentLevelText"));
    }

    [Fact]
    public void MapShowsLockedUnlockedAndCompleted()
    {
        PlayerPrefs.SetString("Stage1IsCompleted", "Yes");
        PlayerPrefs.SetString("Stage2IsUnlocked", "Yes");
        PlayerPrefs.SetString("Stage1Level1IsCompleted", "Yes");
        PlayerPrefs.SetString("Stage1Level2IsUnlocked", "Yes");
        Reload();
        Button[] levels = Main.Stage1Levels;
        Assert.False(levels[0].interactable);
        // A completed level is no longer tappable and shows a filled star.
        Assert.Equal("FilledStar", levels[0].transform.Find("Stars").GetComponent<Image>().sprite.name);
        Assert.True(levels[1].interactable && !levels[1].transform.Find("Locked").gameObject.activeSelf);
        Assert.True(levels[2].transform.Find("Locked").gameObject.activeSelf);
        Assert.Equal("LockedLevelSprite", levels[2].image.sprite.name);
        // A completed stage is shown as completed and can't be tapped.
        Assert.True(Main.StagesBtn[0].transform.Find("Completed").gameObject.activeSelf && !Main.StagesBtn[0].interactable);
        Assert.True(Main.StagesBtn[1].transform.Find("Unlocked").gameObject.activeSelf);
        Assert.True(Main.StagesBtn[2].transform.Find("Locked").gameObject.activeSelf);
        // Completed and unlocked stages both count: 2 of 5.
        Assert.Equal("02/05", Main.TotalStagesUnlockedText.text);
    }

    [Fact]
    public void LockedStageAndLevelAreRefused()
    {
        Tap(Main.OnTapToPlayClick);
        Tap(Main.OnMainPlayClick);
        Heard();
        Tap(() => Main.OnStageSelected(2));
        Assert.True(Shown("StagesPanel") && !Shown("StoryLinePanel"));
        // A refused stage leaves the current stage as it was.
        Assert.Equal(1, GameManager.CurrentStage);
        Tap(() => Main.OnStageSelected(1));
        Tap(Main.OnStoryLineNextClick);
        Tap(() => Main.OnStageLevelSelected(2));
        // Longer than the 1.6 s a load takes, so no load has started.
        Wait(2);
        Assert.Contains("[sound] NotUpgradedSfx", Heard());
        Assert.False(Shown("LoadingPanel"));
        Assert.Equal("MainZone", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WardrobeBuysAndSelects()
    {
        // Hat 2 is WitchHats[1]. It costs 75: 100 - 75 = 25.
        Tap(() => Main.SelectOrPurchaseHats(2));
        Assert.Equal(25, Coins);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentHat"));
        Assert.True(Main.WitchHats[1].activeSelf && !Main.WitchHats[0].activeSelf);
        Assert.Equal("SELECTED", Main.WitchHatBtns[1].transform.Find("Select").GetComponentInChildren<Text>().text);
        Assert.False(Main.WitchHatBtns[1].interactable);
        // Selecting an owned hat costs nothing.
        Tap(() => Main.SelectOrPurchaseHats(1));
        Assert.Equal(25, Coins);
        Assert.Equal("SELECT", Main.WitchHatBtns[1].transform.Find("Select").GetComponentInChildren<Text>().text);
        Heard();
        Tap(() => Main.SelectOrPurchaseShoe(1));
        Assert.Contains("[sound] ClickSfx", Heard());
    }

    [Fact]
    public void PurchasesAreRefusedWithoutEnoughCoins()
    {
        PlayerPrefs.SetInt("TotalCoins", 10);
        Heard();
        Tap(() => Main.SelectOrPurchaseClothes(2));
        Tap(() => Main.SelectOrPurchaseShoe(2));
        Tap(Main.UpgradeCombo);
        Tap(Main.UpgradeWitchSpeed);
        Tap(() => Main.BuyOrSelectBroom("GoldBroom"));
        Tap(() => Main.BuyOrSelectWitchFire("ThunderFire"));
        // Each of the six refusals plays NotUpgradedSfx once. n matches split into n + 1 parts.
        Assert.Equal(6, Heard().Split("[sound] NotUpgradedSfx").Length - 1);
        Assert.Equal(10, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentClothes"));
        Assert.Equal("No", PlayerPrefs.GetString("IsComboUpgraded"));
        // Witch speed starts at 5.
        Assert.Equal(5, PlayerPrefs.GetInt("CurrentWitchSpeed"));
        Assert.Equal("BrownBroom", PlayerPrefs.GetString("CurrentBroom"));
        Assert.Equal("SimpleFire", PlayerPrefs.GetString("CurrentWitchFire"));
    }

    [Fact]
    public void ComboUpgradeIsBoughtOnce()
    {
        PlayerPrefs.SetInt("TotalCoins", 5000);
        Tap(Main.UpgradeCombo);
        // Combo costs 4000: 5000 - 4000 = 1000.
        Assert.Equal(1000, Coins);
        Assert.Equal("Yes", PlayerPrefs.GetString("IsComboUpgraded"));
        Reload();
        Assert.False(Main.ComboUpgradeBtn.interactable);
        Assert.Equal("Upgraded", Main.ComboUpgradeBtn.transform.Find("UpgradeAmountText").GetComponent<Text>().text);
    }

    [Fact]
    public void WitchSpeedUpgradesToItsMaximum()
    {
        PlayerPrefs.SetInt("TotalCoins", 5000);
        Tap(Main.UpgradeWitchSpeed);
        Assert.Equal(2, Main.WitchSpeedSlider.value);
        // The second slider shows the next level, one above the current one.
        Assert.Equal(3, Main.WitchSpeedSlider.GetComponentsInChildren<Slider>()[1].value);
        Assert.Equal("500", Main.WitchSpeedUpgradeBtn.transform.Find("UpgradeAmountText").GetComponent<Text>().text);
        for (int i = 0; i < 3; i++) Tap(Main.UpgradeWitchSpeed);
        // Four speed upgrades cost 2000 in all and raise the speed from 5 to 9.
        Assert.Equal(3000, Coins);
        Assert.Equal(9, PlayerPrefs.GetInt("CurrentWitchSpeed"));
        Assert.False(Main.WitchSpeedUpgradeBtn.interactable);
        Assert.Equal("UPGRADED", Main.WitchSpeedUpgradeBtn.transform.Find("UpgradeAmountText").GetComponent<Text>().text);
        Assert.Equal(5, Main.WitchSpeedSlider.value);
        Reload();
        Assert.False(Main.WitchSpeedUpgradeBtn.interactable);
        Assert.Equal("UPGRADED", Main.WitchSpeedUpgradeBtn.transform.Find("UpgradeAmountText").GetComponent<Text>().text);
    }

    [Fact]
    public void BroomsAreBoughtAndSelected()
    {
        PlayerPrefs.SetInt("TotalCoins", 1500);
        Tap(() => Main.BuyOrSelectBroom("SilverBroom"));
        // Silver broom costs 1000. Switching back to an owned broom costs nothing.
        Assert.Equal(500, Coins);
        Assert.Equal("SilverBroom", PlayerPrefs.GetString("CurrentBroom"));
        Assert.True(Main.SilverBroom.activeSelf && !Main.BrownBroom.activeSelf);
        Assert.True(Main.BrownBroomBtn.interactable && !Main.SilverBroomBtn.interactable);
        Tap(() => Main.BuyOrSelectBroom("BrownBroom"));
        Assert.Equal(500, Coins);
        Assert.Equal("BrownBroom", PlayerPrefs.GetString("CurrentBroom"));
        Assert.Equal("Select", Main.SilverBroomBtn.transform.Find("UpgradeAmountText").GetComponent<Text>().text);
    }

    [Fact]
    public void FireTypesAreBoughtAndSelected()
    {
        PlayerPrefs.SetInt("TotalCoins", 1500);
        Tap(() => Main.BuyOrSelectWitchFire("LaserFire"));
        // Laser fire costs 1000.
        Assert.Equal(500, Coins);
        Assert.Equal("LaserFire", PlayerPrefs.GetString("CurrentWitchFire"));
        Assert.True(Main.WitchSimpleFireBtn.interactable && !Main.WitchLaserFireBtn.interactable);
        Tap(() => Main.BuyOrSelectWitchFire("SimpleFire"));
        Assert.Equal("SimpleFire", PlayerPrefs.GetString("CurrentWitchFire"));
        Assert.Equal(500, Coins);
    }

    [Fact]
    public void DailyRewardCountsDownThenPays()
    {
        Wait(1.1f);
        Assert.False(Main.GetComponent<DailyRewardHandler>().CollectDailyRewardObj.activeSelf);
        // First launch stores the play date, so the next reward is just under a day away.
        Assert.StartsWith("23 : 59 : ", Main.GetComponent<DailyRewardHandler>().RewardInNext.text);
        // A date one day and one minute back makes the reward due. The format must match the one
        // the handler parses.
        PlayerPrefs.SetString("PlayDate", DateTime.Now.AddDays(-1).AddMinutes(-1).ToString("yyyy/MM/dd HH:mm:ss"));
        Reload();
        DailyRewardHandler daily = Main.GetComponent<DailyRewardHandler>();
        Assert.True(daily.CollectDailyRewardObj.activeSelf);
        Tap(Main.OnTapToPlayClick);
        Tap(daily.OnDailyCoinsReward);
        Tap(daily.CollectDailyReward);
        // Day 1 pays 100: 100 + 100 = 200, and the day moves on to 2.
        Assert.Equal(200, Coins);
        Assert.Equal(2, PlayerPrefs.GetInt("Day"));
        Assert.Equal("100 Coins Rewarded", TextOf("CoinsRewardedText"));
        Assert.False(Shown("CollectDailyRewardObj"));
        // The status panel hides itself after about 2 s.
        Wait(2.1f);
        Assert.False(Shown("CoinsRewardedPanel"));
        Tap(daily.BackToMain);
        Assert.True(Shown("MainPanel"));
        Assert.Equal("200", TextOf("TotalCoinsText (1)"));
    }

    [Fact]
    public void DailyRewardRunsSixDaysThenRoundToDayOne()
    {
        DailyRewardHandler daily = Main.GetComponent<DailyRewardHandler>();
        // The collect handler is called straight six times, with no countdown in between. After
        // the sixth day it goes back to day 1.
        int[] pays = { 100, 150, 200, 250, 400, 600 };
        for (int day = 0; day < 6; day++)
        {
            int before = Coins;
            Tap(daily.CollectDailyReward);
            Assert.Equal(before + pays[day], Coins);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("Day"));
        Assert.True(daily.Day1.activeSelf && !daily.Day6.activeSelf);
    }

    [Fact]
    public void RewardedVideoGivesCoinsOnlyWhenFinished()
    {
        Tap(Main.OnTapToPlayClick);
        Tap(Main.EarnCoinsByWatchingVideo);
        // With no result set, no video is available.
        Assert.Equal("Video Not Available. Coins Not Rewarded", TextOf("CoinsCollectedStatusText"));
        // A skipped video pays nothing and leaves the buttons shown.
        Advertisement.NextRewardedResult = ShowResult.Skipped;
        Tap(Main.EarnCoinsByWatchingVideo);
        Assert.Equal(100, Coins);
        Assert.True(Shown("AllEarnCoinsByVideoBtns (1)"));
        // A finished video pays 50 and hides the buttons. That state is saved, so it survives the
        // reload.
        Advertisement.NextRewardedResult = ShowResult.Finished;
        Tap(Main.EarnCoinsByWatchingVideo);
        Assert.Equal(150, Coins);
        Assert.Equal("50 Coins Rewarded", TextOf("CoinsCollectedStatusText"));
        Assert.False(Shown("AllEarnCoinsByVideoBtns (1)"));
        Wait(2.1f);
        Assert.False(Shown("CoinsCollectedStatusPanel"));
        Reload();
        Assert.False(Main.AllEarnCoinsByVideoBtns[0].activeSelf);
    }

    [Fact]
    public void CoinPackIsAddedOnlyWhenPaid()
    {
        Tap(Main.OnTapToPlayClick);
        Tap(Main.OnStoreClick);
        // Without approval the purchase fails and no coins are added.
        Tap(() => Main.PurchaseCashWithIAP(1));
        Assert.Equal("Purchase Failed. Coins Not Added", TextOf("PurchaseOrNotText"));
        Assert.Equal(100, Coins);
        UnityPurchasing.ApproveNextPurchase = true;
        // Pack 6 adds 10000: 100 + 10000 = 10100.
        Tap(() => Main.PurchaseCashWithIAP(6));
        Assert.Equal(10100, Coins);
        Assert.Equal("Purchase Successful. 10000 Coins Added", TextOf("PurchaseOrNotText"));
        Assert.Equal("10100", Main.TotalCoinsText[0].text);
        Wait(2.1f);
        Assert.False(Shown("PurchaseOrNotPanel"));
    }

    [Fact]
    public void RateUsOpensTheStorePage()
    {
        Tap(Main.RateUs);
        // Opened through the market: scheme with the app's package id.
        Assert.Equal("market://details?id=com.DefaultCompany.WitchAdventures", Application.lastOpenedURL);
    }

    [Fact]
    public void TenTapsGiveCoins()
    {
        // Nine taps do nothing. The tenth sets the total to 500000 rather than adding to it.
        for (int i = 0; i < 9; i++) Tap(Main.FakeCoins);
        Assert.Equal(100, Coins);
        Tap(Main.FakeCoins);
        Assert.Equal(500000, Coins);
        Assert.Equal("500000", Main.TotalCoinsText[1].text);
    }

    [Fact]
    public void QuitEndsTheApplication()
    {
        Tap(Main.OnApplicationQuit);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void BannerShowsInMenusOnly()
    {
        // The banner is a private field, so it is read by reflection.
        System.Reflection.FieldInfo view = typeof(AdsManager).GetField("AdmobBanner", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        Func<bool> banner = () => ((BannerView)view.GetValue(AdsManager.Instance)).IsShown;
        Assert.True(banner());
        StartLevel(1, 1);
        Assert.False(banner());
        ClearLevel();
        Assert.True(banner());

        // With its size set to None no banner is made, and the menus' show and hide do nothing.
        UnityEngine.Object.DestroyImmediate(AdsManager.Instance.gameObject);
        GameObject none = new GameObject("AdsManager");
        // Added while inactive, so Banner_Size is set before the component's Awake runs.
        none.SetActive(false);
        none.AddComponent<AdsManager>().Banner_Size = AdsManager.BannerSize.None;
        none.SetActive(true);
        Reload();
        StartLevel(1, 1);
        Assert.Null(view.GetValue(AdsManager.Instance));
    }

    [Fact]
    public void FlickringAndLerpAnimateTheMenu()
    {
        Image tap = Find("TapToPlayObj").GetComponent<Image>();
        bool flickered = false;
        // Up to 540 frames for the flicker to lower the alpha.
        for (int i = 0; i < 9 * 60 && !flickered; i++)
        {
            Engine.Frame();
            flickered = tap.color.a < 1;
        }
        Assert.True(flickered);
        Tap(Main.OnTapToPlayClick);
        RectTransform logo = Find("Logo").GetComponent<RectTransform>();
        Wait(1);
        // After 1 s the logo has eased to about 251. On main play it jumps straight to 600.
        Assert.InRange(logo.anchoredPosition.y, 250, 252);
        Tap(Main.OnMainPlayClick);
        Assert.Equal(600, logo.anchoredPosition.y);
    }
}
