/*
 * Plays the PlayZone scene through the GameTest helpers and checks what the player sees and what
 * gets saved. Most tests start a level, trigger UI or gameplay callbacks with Tap, let time pass
 * with Wait or Engine.Frame, and then assert on shown objects, UI text, the sound log,
 * Time.timeScale and PlayerPrefs. Several tests build on one another's flow: a level is cleared,
 * ended by a death or resumed, and then the follow-up screens are checked. The coin totals assume
 * the player starts with 100 coins. The last test runs the console host on a scripted input stream
 * and reads back the prefs file it writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test stands alone and sets up its own level or prefs before calling StartLevel or Reload.
/// </summary>
public class PlayZoneTests : GameTest
{
    /// <summary>
    /// Looked up on every access rather than cached, so it keeps finding the current witch after
    /// Restart, Reload or a resume.
    /// </summary>
    static PlayerController Witch { get { return Find("Witch").GetComponent<PlayerController>(); } }

    [Fact]
    public void LevelStartsDressedWithTheChosenFire()
    {
        // Hat 2 shows up as WitchHats[1] further down, so the saved hat number is one-based and
        // the array is zero-based. The broom name GoldBroom maps to WitchBroom[2].
        PlayerPrefs.SetInt("CurrentHat", 2);
        PlayerPrefs.SetString("CurrentBroom", "GoldBroom");
        PlayerPrefs.SetString("CurrentWitchFire", "LaserFire");
        StartLevel(2, 1);
        Assert.Equal("Stage: 2", TextOf("CurrentStageText"));
        Assert.Equal("Coins: 00", TextOf("CoinsText"));
        Assert.True(Shown("Env2") && !Shown("Env1"));
        Assert.True(Witch.WitchHats[1].activeSelf && !Witch.WitchHats[0].activeSelf);
        Assert.True(Witch.WitchBroom[2].activeSelf && !Witch.WitchBroom[0].activeSelf);
        // The fire pool is filled up front with 20 copies of the chosen fire prefab, before any
        // shot is taken.
        Assert.Equal(20, Engine.SceneObjects.Count(o => o.name == "LaserFire(Clone)"));
        Assert.True(Shown("Bat1") && Shown("Bat2") && !Shown("Boss"));
    }

    [Fact]
    public void FiringRunsWhileTouchedAndSlowsWhenReleased()
    {
        StartLevel(1, 1);
        Tap(FirePooling.instance.StartFiring);
        Wait(0.35f);
        // After 0.35 s of holding, three shots are active at the starting fire level of one bullet
        // per shot.
        Assert.Equal(3, Count("SimpleFire(Clone)"));
        Assert.Contains("[sound] SimpleFire", Heard());
        Tap(FirePooling.instance.OnUp);
        // Releasing the touch halves the game speed instead of stopping it. Once paused, a release
        // keeps timeScale at 0 and does not set it to 0.5.
        Assert.Equal(0.5f, Time.timeScale);
        Wait(0.5f);
        // The three shots are still alive half a second after the release. After two more seconds
        // they have all gone back to the pool.
        Assert.Equal(3, Count("SimpleFire(Clone)"));
        Wait(2);
        Assert.Equal(0, Count("SimpleFire(Clone)"));
        Tap(Play.OnPauseClick);
        Tap(FirePooling.instance.OnUp);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void BulletFansGrowToSevenAndReturnToThePool()
    {
        StartLevel(1, 1);
        // Eight rounds check the fan at every level. Math.Min(level, 7) expects 1, 2, …, 7, 7
        // shots, so the spread stops growing at seven.
        for (int level = 1; level <= 8; level++)
        {
            Tap(FirePooling.instance.Firing);
            List<GameObject> shots = Engine.SceneObjects.Where(o => o.name == "SimpleFire(Clone)" && o.activeSelf).ToList();
            Assert.Equal(System.Math.Min(level, 7), shots.Count);
            // Every bullet in a fan has its own rotation. Counting the distinct z values catches
            // two bullets stacked at the same angle.
            Assert.Equal(shots.Count, shots.Select(s => s.transform.rotation.z).Distinct().Count());
            Wait(1.5f);
            Assert.Equal(0, Count("SimpleFire(Clone)"));
            FirePooling.instance.IncreaseFire();
        }
        // Seven shots at most are active at a time and all of them are returned between rounds, so
        // the pool never grows past its first 20.
        Assert.Equal(20, Engine.SceneObjects.Count(o => o.name == "SimpleFire(Clone)"));
    }

    [Fact]
    public void GrownFirePoolKeepsTheChosenFire()
    {
        PlayerPrefs.SetString("CurrentWitchFire", "ThunderFire");
        StartLevel(1, 1);
        // Seven increases take the level to its cap of seven. Three fans at once need 21 shots,
        // one more than the first 20, so the pool has to grow.
        for (int i = 0; i < 7; i++) FirePooling.instance.IncreaseFire();
        for (int i = 0; i < 3; i++) Tap(FirePooling.instance.Firing);
        Assert.Equal(21, Count("ThunderFire(Clone)"));
        // The extra pooled shot must be a ThunderFire copy and not a generic Fire prefab.
        Assert.Equal(0, Count("Fire(Clone)"));
    }

    [Fact]
    public void PickUpsGiveCoinsAndMoreFire()
    {
        StartLevel(1, 1);
        Shoot("Bat1", 2);
        Tap(() => Touch("Witch", "CoinPickUp(Clone)"));
        // Killing Bat1 gives 1 coin, as HitsThenKillsOpenTheNextWave shows, and picking up the
        // dropped coin gives 1 more, for 2.
        Assert.Equal("Coins: 2", TextOf("CoinsText"));
        Assert.False(Shown("CoinPickUp(Clone)"));
        Shoot("Bat2", 2);
        Tap(() => Touch("Witch", "FirePickUp(Clone)"));
        // The pickup effect is on right after the touch and off again within 3 s.
        Assert.True(Witch.FirePickUpP.activeSelf);
        Wait(3);
        Assert.False(Witch.FirePickUpP.activeSelf);
        Tap(FirePooling.instance.Firing);
        // After one fire pickup a single tap fires 2 shots, so the pickup raised the fire level
        // from 1 to 2.
        Assert.Equal(2, Count("SimpleFire(Clone)"));
    }

    [Fact]
    public void WaveEnemiesReachTheirPlacesThenFire()
    {
        StartLevel(1, 1);
        // At 2.5 s Bat1 is still flying in. By 3.5 s it has stopped at about x = 4 and both bats
        // report reaching their places.
        Wait(2.5f);
        Assert.False(Find("Bat1").GetComponent<EnemyNew>().IsWaveReached);
        Wait(1);
        Assert.InRange(Find("Bat1").transform.position.x, 3.9f, 4.1f);
        Assert.True(Find("Bat1").GetComponent<EnemyNew>().IsWaveReached && Find("Bat2").GetComponent<EnemyNew>().IsWaveReached);
        GameObject shot = null;
        // Checks every half second, for at most 14 s, for the first enemy shot. The shot is then
        // expected to travel left, toward the witch.
        for (float t = 0; t < 14 && shot == null; t += 0.5f)
        {
            Wait(0.5f);
            shot = Find("SimpleFireEnemy(Clone)");
        }
        Assert.NotNull(shot);
        float x = shot.transform.position.x;
        Wait(0.5f);
        Assert.True(shot.transform.position.x < x);
    }

    [Fact]
    public void HitsThenKillsOpenTheNextWave()
    {
        StartLevel(1, 1);
        Shoot("Bat1", 1);
        // One hit leaves the bat alive and shows a hit effect, which is gone after 2.1 s. The
        // second hit kills the bat on the next frame.
        Assert.True(Shown("Bat1") && Shown("EnemyHitP(Clone)"));
        Wait(2.1f);
        Assert.False(Shown("EnemyHitP(Clone)"));
        Shoot("Bat1", 1);
        Engine.Frame();
        Assert.False(Shown("Bat1"));
        Assert.Equal("Coins: 1", TextOf("CoinsText"));
        // Each kill shows a floating "1x" label and adds 1 to the coin counter.
        Assert.Equal("1x", Find("CoinsOnKill(Clone)").GetComponentInChildren<Text>().text);
        Assert.True(Shown("Hit1(Clone)") || Shown("Hit2(Clone)"));
        Assert.True(Shown("CoinPickUp(Clone)"));
        Wait(1.1f);
        // One bat left alive keeps wave 2 closed. Killing Bat2 brings wave 2, with Boss and Bat3,
        // about 2 s later, and its banner hides within 4 s more.
        Assert.False(Shown("Wave2"));
        Shoot("Bat2", 2);
        Assert.True(Shown("FirePickUp(Clone)"));
        Wait(2.1f);
        Assert.True(Shown("Wave2") && Shown("Boss") && Shown("Bat3"));
        Assert.Equal("Wave 2", TextOf("WaveStatsText"));
        Wait(4);
        Assert.False(Shown("WaveStatsText"));
    }

    [Fact]
    public void BossMovesFiresAndDies()
    {
        StartLevel(1, 1);
        KillFirstWave();
        Tap(FirePooling.instance.StartFiring);
        Wait(4.5f);
        // After 4.5 s of the second wave the boss has moved in to about x = 6. A second later one
        // of its fire waves is on screen.
        Assert.InRange(Find("Boss").transform.position.x, 5.9f, 6.1f);
        Wait(1);
        Assert.True(Shown("FireWave1(Clone)") || Shown("FireWave2(Clone)"));
        Slider health = Find("HealthBar").GetComponent<Slider>();
        // Four hits bring the health slider down to 1 with no complete panel yet. The fifth hit
        // kills the boss and opens CompletePanel with the death effects.
        Shoot("Boss", 4);
        Assert.Equal(1, health.value);
        Assert.False(Shown("CompletePanel"));
        Shoot("Boss", 1);
        Engine.Frame();
        Assert.False(Shown("Boss"));
        Assert.True(Shown("BigEnemyDeathSkull(Clone)") && Shown("FireWorks(Clone)") && Shown("CompletePanel"));
    }

    [Fact]
    public void BatAttackRunsTowardTheWitch()
    {
        StartLevel(1, 1);
        KillFirstWave();
        Tap(FirePooling.instance.StartFiring);
        // Starts at 99, above any x the bat can have. Over 1200 frames the bat must at some point
        // get past x = -4, near the witch's side.
        float nearest = 99;
        for (int i = 0; i < 20 * 60; i++)
        {
            Engine.Frame();
            nearest = System.Math.Min(nearest, Find("Bat3").transform.position.x);
        }
        Assert.True(nearest < -4);
    }

    [Fact]
    public void LevelCompleteCountsCoinsAndUnlocksTheNextLevel()
    {
        StartLevel(1, 1);
        ClearLevel();
        // Earned 2 (kill plus coin pickup) added to the starting 100 gives 102. The total is saved
        // in Coins and also shown on the complete panel.
        Assert.Equal("2", TextOf("LevelCompleteCoinsText"));
        Assert.Equal("100", TextOf("PreviousCoinsText"));
        Assert.Equal("102", TextOf("TotalCoinsText"));
        Assert.Equal(102, Coins);
        Assert.Equal("Yes", PlayerPrefs.GetString("Stage1Level1IsCompleted"));
        Assert.Equal("Yes", PlayerPrefs.GetString("Stage1Level2IsUnlocked"));
        Assert.True(Shown("NextButton") && Shown("LevelCompleteTitleObj") && Shown("DoubleTheCoinsHolder"));
        Tap(Play.OnNextClick);
        // Next loads level 2 of the same stage.
        Assert.Equal("Level: 2", TextOf("CurrentLevelText"));
        ClearLevel();
        Tap(Play.OnHomeClick);
        Assert.Equal("MainZone", SceneManager.GetActiveScene().name);
        // Going home after a cleared level opens the upgrade panel and not the tap-to-play screen,
        // unlike PauseResumeRestartAndHome.
        Assert.True(Shown("UpgradePanel") && !Shown("TapToPlayObj"));
        Assert.False(Main.Stage1Levels[1].interactable);
        // After levels 1 and 2 are cleared, the third level button (index 2) becomes selectable.
        Assert.True(Main.Stage1Levels[2].interactable);
    }

    [Fact]
    public void LastLevelCompletesTheStage()
    {
        StartLevel(1, 10);
        ClearLevel();
        // Level 10 is the last in a stage. Clearing it shows the stage title, has no Next button,
        // unlocks the next stage and moves CurrentStage on.
        Assert.True(Shown("StageCompleteTitleObj") && !Shown("NextButton"));
        Assert.Equal("Yes", PlayerPrefs.GetString("Stage1IsCompleted"));
        Assert.Equal("Yes", PlayerPrefs.GetString("Stage2IsUnlocked"));
        Assert.Equal(2, GameManager.CurrentStage);
        Reload();
        StartLevel(5, 10);
        ClearLevel();
        Assert.Equal("Yes", PlayerPrefs.GetString("Stage5IsCompleted"));
        Assert.Equal(5, GameManager.CurrentStage);
        // Stage 5 is the last stage. Clearing it leaves CurrentStage at 5 and never writes an
        // unlock key for a stage 6.
        Assert.False(PlayerPrefs.HasKey("Stage6IsUnlocked"));
    }

    [Fact]
    public void DoubleCoinsOnlyForAFinishedVideo()
    {
        StartLevel(1, 1);
        ClearLevel();
        Tap(Play.DoubleTheCoins);
        // With no rewarded result set, the ad counts as failed. A skipped ad also leaves the 102
        // coins as they are.
        Assert.Equal("Can't Double Coins. Video Failed To Shown", TextOf("DoubleCoinsVideoResultText"));
        Advertisement.NextRewardedResult = ShowResult.Skipped;
        Tap(Play.DoubleTheCoins);
        Assert.Equal("Can't Double Coins. Video Was Skipped", TextOf("DoubleCoinsVideoResultText"));
        Assert.Equal(102, Coins);
        Advertisement.NextRewardedResult = ShowResult.Finished;
        Tap(Play.DoubleTheCoins);
        Wait(2.5f);
        // Only a finished video doubles the earned coins from 2 to 4. The doubled amount is saved
        // after a delay (total 104) and the offer is hidden.
        Assert.Equal("4", TextOf("LevelCompleteCoinsText"));
        Assert.Equal(104, Coins);
        Assert.Equal("104", TextOf("TotalCoinsText"));
        Assert.False(Shown("DoubleTheCoinsHolder"));
    }

    [Fact]
    public void GameOverEndsWithTheFinalCount()
    {
        StartLevel(1, 1);
        Shoot("Bat1", 2);
        // Touching Bat2 kills the witch. Play stops at timeScale 0, and the resume choices show up
        // about a second later.
        Tap(() => Touch("Witch", "Bat2"));
        Assert.False(Shown("Witch") || Shown("PlayPanel"));
        Assert.True(Shown("PlayerDeathSkulls(Clone)"));
        Assert.Equal(0f, Time.timeScale);
        Wait(1.1f);
        Assert.True(Shown("GameOverResumeCoinBtn") && Shown("GameOverResumeVideoBtn"));
        Tap(Play.CloseGameOverResume);
        Assert.True(Shown("GameOverFinalPanel") && !Shown("GameOverResumePanel"));
        Wait(3.5f);
        // Declining the resume leads to the final panel, which adds the single kill coin to 100,
        // for 101.
        Assert.Equal("101", TextOf("GameOverTotalCoinsText"));
        Assert.Equal(101, Coins);
        Assert.True(Shown("GameOverHome") && Shown("GameOverRestart"));
    }

    [Fact]
    public void GameOverResumesOnceWithCoinsAndOnceWithVideo()
    {
        StartLevel(1, 1);
        Die();
        Wait(1.1f);
        Tap(Play.GameOverResumeCoinsClick);
        // With 100 coins a coin resume is refused. A failed or skipped video is also refused, and
        // the message panel closes after about 2 s.
        Assert.Equal("Not Enough Coins", TextOf("CantGameOverResumeText"));
        Tap(Play.GameOverResumeVideoClick);
        Assert.Equal("Can't Resume. Video Failed To Shown", TextOf("CantGameOverResumeText"));
        Advertisement.NextRewardedResult = ShowResult.Skipped;
        Tap(Play.GameOverResumeVideoClick);
        Assert.Equal("Can't Resume. Video Was Skipped", TextOf("CantGameOverResumeText"));
        Wait(2.1f);
        Assert.False(Shown("GameOverResumeResultPanel"));
        PlayerPrefs.SetInt("TotalCoins", 300);
        Tap(Play.GameOverResumeCoinsClick);
        // Resuming with coins takes 250 of the 300 coins. After it has been used once, the coin
        // button is hidden at the next death.
        Assert.Equal(50, Coins);
        Assert.True(Shown("Witch"));
        Wait(4.1f);
        Assert.True(Shown("PlayPanel") && !Shown("GameOverPanel"));
        Wait(6.2f);
        Die();
        Wait(1.1f);
        Assert.True(!Shown("GameOverResumeCoinBtn") && Shown("GameOverResumeVideoBtn"));
        Advertisement.NextRewardedResult = ShowResult.Finished;
        Tap(Play.GameOverResumeVideoClick);
        Assert.True(Shown("Witch"));
        // The 11 s wait lets the resume shield wear off before the third death. With both resumes
        // used up, that death goes straight to the final panel.
        Wait(11);
        Die();
        Wait(1.1f);
        Assert.True(Shown("GameOverFinalPanel") && !Shown("GameOverResumePanel"));
    }

    [Fact]
    public void ResumeCountsDownBehindAShortShield()
    {
        StartLevel(1, 1);
        Tap(() => Touch("Witch", "Bat1"));
        Wait(1.1f);
        PlayerPrefs.SetInt("TotalCoins", 300);
        Tap(Play.GameOverResumeCoinsClick);
        // The resume starts a countdown from 3 and puts the witch back at (-5.4, 0.3) with the
        // shield effect on.
        Assert.Equal("Back In Game 3", TextOf("GameOverResumeSuccessText"));
        Assert.True(Witch.ResumeParticlesObj.activeSelf);
        Assert.Equal(new Vector2(-5.4f, 0.3f), (Vector2)Find("Witch").transform.position);
        // While shielded, touching an enemy does not kill her.
        Assert.False(Touch("Witch", "Bat2"));
        Wait(1);
        Assert.Equal("Back In Game 2", TextOf("GameOverResumeSuccessText"));
        Wait(3.2f);
        Assert.True(Shown("Witch") && Shown("Bat2"));
        Wait(6.1f);
        // About 10 s after the resume the shield is off, and the same touch kills her.
        Assert.False(Witch.ResumeParticlesObj.activeSelf);
        Assert.True(Touch("Witch", "Bat2"));
        Assert.False(Shown("Witch"));
    }

    [Fact]
    public void PauseResumeRestartAndHome()
    {
        StartLevel(1, 1);
        Tap(Play.OnPauseClick);
        Assert.True(Shown("PausePanel") && !Shown("PlayPanel"));
        Vector3 bat = Find("Bat1").transform.position;
        Wait(1);
        // While paused, Bat1 stays exactly where it was. After resuming it moves again.
        Assert.Equal(bat, Find("Bat1").transform.position);
        Tap(Play.OnResumeClick);
        Wait(0.5f);
        Assert.NotEqual(bat, Find("Bat1").transform.position);
        Shoot("Bat1", 2);
        Tap(Play.OnRestartClick);
        // Restart throws away the coins earned so far and brings Bat1 back.
        Assert.Equal("Coins: 00", TextOf("CoinsText"));
        Assert.True(Shown("Bat1"));
        Tap(Play.OnHomeClick);
        Assert.Equal("MainZone", SceneManager.GetActiveScene().name);
        Assert.True(Shown("TapToPlayObj") && !Shown("UpgradePanel"));
    }

    [Fact]
    public void BackgroundScrollsWithBirdsAndClouds()
    {
        StartLevel(1, 1);
        Transform first = Find("Env1TilesToPool (1)").transform;
        Wait(6.6f);
        // After 6.6 s the first background tile ends up between x = 30 and 40, with exactly one of
        // its children active.
        Assert.InRange(first.position.x, 30, 40);
        Assert.Equal(1, first.Cast<Transform>().Count(v => v.gameObject.activeSelf));
        Assert.True(Shown("Bird(Clone)") && Shown("Cloud(Clone)"));
        Transform bird = Find("Bird(Clone)").transform;
        float x = bird.position.x;
        Wait(0.5f);
        Assert.True(bird.position.x < x);
    }

    [Fact]
    public void OlderSpawnerSendsEnemiesThatHitAndDie()
    {
        StartLevel(1, 1);
        // The older EnemiesManager spawner is added by hand. Its Enemy1 moves left, pushes the
        // witch when it touches her, and is destroyed by the next frame.
        new GameObject("Spawner").AddComponent<EnemiesManager>();
        Wait(0.1f);
        GameObject enemy = Engine.SceneObjects.First(o => o.name == "Enemy1(Clone)");
        float x = enemy.transform.position.x;
        Wait(0.5f);
        Assert.True(enemy.transform.position.x < x);
        Vector3 witch = Find("Witch").transform.position;
        Assert.True(Physics2D.Touch(Find("Witch").GetComponent<Collider2D>(), enemy.GetComponent<Collider2D>()));
        Assert.NotEqual(witch, Find("Witch").transform.position);
        Engine.Frame();
        // A destroyed Unity object converts to false, which is how the removal is checked.
        Assert.False(enemy);
        Wait(0.2f);
        // The witch is back at her first position 0.2 s after the push.
        Assert.Equal(witch, Find("Witch").transform.position);
    }

    [Fact]
    public void OlderSpawnerKeepsToTheStageRange()
    {
        GameManager.CurrentStage = 1;
        GameManager.CurrentStageLevel = 5;
        Reload("PlayZone");
        new GameObject("Spawner").AddComponent<EnemiesManager>();
        Engine.Frame();
        HashSet<string> seen = new HashSet<string>();
        // Samples the newest enemy once a second for 40 s. At stage 1 level 5 only types 2 to 4
        // may appear.
        for (int i = 0; i < 40; i++)
        {
            GameObject spawned = Engine.SceneObjects.Last(o => o.GetComponent<Enemy>() != null);
            seen.Add(spawned.name);
            Wait(1);
        }
        seen.Remove("Enemy1(Clone)"); // the first comes before Start sets the range
        Assert.Equal(new[] { "Enemy2(Clone)", "Enemy3(Clone)", "Enemy4(Clone)" }, seen.OrderBy(n => n));
    }

    [Fact]
    public void EnemyIsKilledByFire()
    {
        StartLevel(1, 1);
        // A plain Enemy1 placed by hand at x = 8 dies from two shots and shows Hit1.
        GameObject enemy = (GameObject)Object.Instantiate(Resources.Load("Enemy1"), new Vector2(8, 0), Quaternion.identity);
        Shoot("Enemy1(Clone)", 2);
        Engine.Frame();
        Assert.False(enemy);
        Assert.True(Shown("Hit1(Clone)"));
    }

    [Fact]
    public void CameraFitsAndTheWitchLaughs()
    {
        StartLevel(1, 1);
        Assert.Equal(1.5f, Camera.main.aspect);
        // The orthographic size is compared to three decimal places.
        Assert.Equal(6.4f, Camera.main.orthographicSize, 3);
        // The result is dropped so that the later Heard check is about sound logged from this
        // point on.
        Heard();
        Tap(() => Find("Laugh").GetComponent<PlayLaough>().PlaySound((AudioClip)Scenes.Assets["WitchLaugh"]));
        Assert.Contains("[sound] WitchLaugh", Heard());
        Assert.True(Find("Laugh").GetComponent<AudioSource>().isPlaying);
        Tap(Play.RateUs);
        Assert.Equal("market://details?id=com.DefaultCompany.WitchAdventures", Application.lastOpenedURL);
    }

    [Fact]
    public void HostRefusesAnAssetOfTheWrongTypeAndStillSaves()
    {
        string prefs = Path.GetTempFileName();
        // Scripted console commands go through the menus into stage 1 level 1, wait, and then try
        // to play a fire prefab as a sound before playing the real laugh.
        Console.SetIn(new StringReader("Canvas.OnTapToPlayClick\nCanvas.OnMainPlayClick\nCanvas.OnStageSelected 1\nCanvas.OnStoryLineNextClick\n"
            + "Canvas.OnStageLevelSelected 1\nwait 2\nLaugh.PlaySound SimpleFire\nLaugh.PlaySound WitchLaugh\n"));
        Engine.Reset();
        Program.Main(new[] { prefs });
        string heard = Heard();
        // The wrong asset type is reported as a bad argument. The run keeps going, plays the
        // laugh, and still writes the prefs file given as the first argument.
        Assert.Contains("bad argument in 'Laugh.PlaySound SimpleFire'", heard);
        Assert.Contains("[sound] WitchLaugh", heard);
        Assert.Contains("Stage1Level1IsUnlocked", File.ReadAllText(prefs));
        File.Delete(prefs);
    }
}
