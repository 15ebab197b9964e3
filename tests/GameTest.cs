using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh game: the engine emptied, prefs gone, the scripts' static fields as a
// new game has them, then MainZone opened the way host/ builds it.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Snapshot taken once, when the class is first used, before any test has changed a static.
    /// Constants, readonly fields and fields of a generic type are left out of the snapshot and are
    /// never reset. A reference-typed field gets back the same object, so only reassignments are
    /// undone.
    /// </summary>
    static readonly List<(FieldInfo, object)> freshStatics = typeof(GameManager).Assembly.GetTypes()
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsGenericType)
        .Select(f => (f, f.GetValue(null))).ToList();

    /// <summary>
    /// Kept so Dispose can put back the writer that was there before this test.
    /// </summary>
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        // Capture starts before setup, so sounds logged while the scene opens are also in Heard().
        Console.SetOut(output);
        Engine.Reset();
        Engine.Strict = true;
        // Statics are restored before the scene loads, so scripts wake with new-game values.
        foreach ((FieldInfo f, object v) in freshStatics) f.SetValue(null, v);
        // This DOTween static sits outside the scanned assembly, so it is reset by hand.
        DOTween.defaultTimeScaleIndependent = false;
        Scenes.Setup();
        SceneManager.LoadScene("MainZone");
        // The loaded scene is only in place after a frame.
        Engine.Frame();
    }

    public void Dispose() { Console.SetOut(console); }

    /// <summary>
    /// Looked up on every use, because Reload replaces the scene's objects.
    /// </summary>
    protected static MainUIManager Main { get { return (MainUIManager)Object.FindObjectOfType(typeof(MainUIManager)); } }
    protected static PlayUIManager Play { get { return PlayUIManager.instance; } }
    protected static GameObject Find(string name) { return GameObject.Find(name); }
    /// <summary>
    /// GameObject.Find skips inactive objects, so this means active in the hierarchy.
    /// </summary>
    protected static bool Shown(string name) { return GameObject.Find(name) != null; }
    protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
    protected static int Coins { get { return PlayerPrefs.GetInt("TotalCoins"); } }
    protected static int Count(string name) { return Engine.SceneObjects.Count(o => o.name == name && o.activeInHierarchy); }
    protected static void Wait(float seconds) { Engine.Run(seconds); }
    /// <summary>
    /// The frame lets changes that the scripts apply in their next update show.
    /// </summary>
    protected static void Tap(Action tap) { tap(); Engine.Frame(); }

    // What was heard since the last call.
    protected string Heard()
    {
        string heard = output.ToString();
        output.GetStringBuilder().Clear();
        return heard;
    }

    protected static void Reload(string scene = "MainZone")
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    // The witch dies to an enemy shot.
    protected static void Die()
    {
        Object.Instantiate(Resources.Load("SimpleFireEnemy"), Find("Witch").transform.position, Quaternion.identity);
        Touch("Witch", "SimpleFireEnemy(Clone)");
        Engine.Frame();
    }

    protected static bool Touch(string a, string b) { return Physics2D.Touch(Find(a).GetComponent<Collider2D>(), Find(b).GetComponent<Collider2D>()); }

    // From the main menu into the level, as a player taps through it.
    protected static void StartLevel(int stage, int level)
    {
        // Both unlocks are needed, otherwise the menus refuse the choice and play NotUpgradedSfx.
        PlayerPrefs.SetString("Stage" + stage + "IsUnlocked", "Yes");
        PlayerPrefs.SetString("Stage" + stage + "Level" + level + "IsUnlocked", "Yes");
        Tap(Main.OnTapToPlayClick);
        Tap(Main.OnMainPlayClick);
        Tap(() => Main.OnStageSelected(stage));
        // The story line only shows the first time a stage is picked.
        if (Shown("StoryLinePanel")) Tap(Main.OnStoryLineNextClick);
        Tap(() => Main.OnStageLevelSelected(level));
        // 1.6 s covers the loading screen: the PlayZone is active by then.
        Wait(1.6f);
    }

    // Touch down, the witch's bullets into the target one a shot, touch up (slow motion).
    protected static void Shoot(string target, int shots)
    {
        FirePooling.instance.StartFiring();
        // Unity names a spawned instance after its prefab plus "(Clone)".
        string fire = PlayerPrefs.GetString("CurrentWitchFire") + "(Clone)";
        for (int i = 0; i < shots; i++)
        {
            Engine.Frame();
            // At most 30 more frames to wait for a shot to become active.
            for (int frames = 0; frames < 30 && !Shown(fire); frames++) Engine.Frame();
            Touch(fire, target);
        }
        FirePooling.instance.OnUp();
    }

    protected static void KillFirstWave()
    {
        Shoot("Bat1", 2);
        Shoot("Bat2", 2);
        Wait(2.2f);
    }

    protected static void ClearLevel()
    {
        KillFirstWave();
        Shoot("Boss", 5);
        Wait(3.5f);
    }
}
