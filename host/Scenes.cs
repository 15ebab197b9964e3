// Plays the Unity editor's part: what the scenes MainZone and PlayZone and the prefabs under
// Resources would hold, made in code. Every serialized field of a script gets an object named after
// the field (array items "Field (1)", "Field (2)", ...); pure art is blank placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds both scenes and every prefab in code. Setup must run before a scene is loaded. Fill, Nest
/// and Deactivate find objects by name, so the names made here are the wiring between scripts.
/// </summary>
public static class Scenes
{
    // Assets a tap may name as its argument (sounds, sprites), beside what Resources holds.
    public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

    /// <summary>
    /// Order matters: SoundManager.SfxClips gets the clips in this same order, so an index into it
    /// matches this list.
    /// </summary>
    static readonly string[] SfxNames = { "ClickSfx", "BackSfx", "UpgradedSfx", "NotUpgradedSfx", "SimpleFire", "LaserFire", "ThunderFire" };

    // Registers the prefabs and both scenes; the caller loads MainZone.
    public static void Setup()
    {
        Application.identifier = "com.DefaultCompany.WitchAdventures";
        // Cleared so a repeated Setup leaves only the clips made by this call.
        Assets.Clear();
        foreach (string clip in new[] { "MenuMusic", "WitchLaugh", "CoinCount" }) Assets[clip] = new AudioClip(clip);
        // Sound effects are keyed with a Clip suffix: the clip named "ClickSfx" is found as
        // "ClickSfxClip", and a tap argument must use the key.
        foreach (string clip in SfxNames) Assets[clip + "Clip"] = new AudioClip(clip);
        // Prefabs is passed as a method to Engine.Build. The two scenes are registered as the
        // methods that build them, not built here.
        Engine.Build(Prefabs);
        SceneManager.Register("MainZone", MainZone);
        SceneManager.Register("PlayZone", PlayZone);
    }

    /// <summary>
    /// SetParent with false keeps the local placement as given. Activity is set last, after the
    /// components are on.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// RectTransform goes first in the component list, e.g. typeof(Text) becomes RectTransform then
    /// Text.
    /// </summary>
    static GameObject UI(string name, Transform parent, bool active = true, params Type[] components)
    {
        Type[] all = new Type[components.Length + 1];
        all[0] = typeof(RectTransform);
        components.CopyTo(all, 1);
        return Obj(name, parent, active, all);
    }

    /// <summary>
    /// The search is depth-first and covers the root and switched-off children. The first match
    /// wins, so a repeated name like "Text" resolves to the earliest in that order. Null comes back
    /// when nothing matches.
    /// </summary>
    static Transform FindDeep(Transform root, string name)
    {
        if (root.gameObject.name == name) return root;
        foreach (Transform child in root)
        {
            Transform found = FindDeep(child, name);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>
    /// Gives the array length for a field name. "_3BulletPoint" gives '3' minus '0', so 3; names
    /// ending in Levels give 10; any field not named here gets 8. MainZone indexes ten levels and
    /// five stages, so these counts must agree with it.
    /// </summary>
    static int Count(string field)
    {
        if (field.StartsWith("_") && field.EndsWith("BulletPoint")) return field[1] - '0';
        if (field.EndsWith("Levels")) return 10;
        if (field == "StagesBtn") return 5;
        if (field == "WitchBroom") return 3;
        if (field == "TotalCoinsText" || field == "AllEarnCoinsByVideoBtns") return 2;
        return 8;
    }

    // Fills each serialized field left empty with a new object named after it, under parent
    // (an object of that name already there is shared).
    static void Fill(MonoBehaviour script, Transform parent)
    {
        // DeclaredOnly means fields inherited from a base class are left alone.
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            // Only fields Unity would serialize count: public or marked SerializeField, and not
            // HideInInspector.
            if ((!f.IsPublic && !f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(HideInInspector))) continue;
            // A field already holding a live object is kept. That is how a value set before Fill,
            // such as MainTotalCoins or PlayerWitch, survives.
            if (f.GetValue(script) is Object set && set) continue;
            Type t = f.FieldType;
            // Arrays of Unity objects get Count items named "Field (n)", so StagesBtn becomes
            // "StagesBtn (1)" to "StagesBtn (5)". Other arrays and plain values stay as they are.
            if (t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType()))
            {
                Array items = Array.CreateInstance(t.GetElementType(), Count(f.Name));
                for (int i = 0; i < items.Length; i++) items.SetValue(Make(t.GetElementType(), f.Name + " (" + (i + 1) + ")", parent), i);
                f.SetValue(script, items);
            }
            else if (typeof(Object).IsAssignableFrom(t)) f.SetValue(script, Make(t, f.Name, parent));
        }
    }

    static Object Make(Type t, string name, Transform parent)
    {
        // Sprites and clips are made as new assets and never placed in the hierarchy.
        if (t == typeof(Sprite)) return new Sprite(name);
        if (t == typeof(AudioClip)) return new AudioClip(name);
        // Reusing an object of that name under parent is how two scripts share one object when
        // their fields have the same name.
        Transform existing = FindDeep(parent, name);
        GameObject go = existing != null ? existing.gameObject : parent is RectTransform ? UI(name, parent) : Obj(name, parent);
        if (t == typeof(GameObject)) return go;
        if (t == typeof(Transform)) return go.transform;
        Component c = go.GetComponent(t) ?? go.AddComponent(t);
        // A Selectable gets an Image as its target graphic, reusing one already on the object.
        if (c is Selectable s) s.image = go.GetComponent<Image>() ?? go.AddComponent<Image>();
        return c;
    }

    /// <summary>
    /// Both names must exist under root. The one-argument SetParent keeps the world position.
    /// </summary>
    static void Nest(Transform root, string child, string parent, bool active = true)
    {
        Transform c = FindDeep(root, child);
        c.SetParent(FindDeep(root, parent));
        c.gameObject.SetActive(active);
    }

    /// <summary>
    /// Each name must exist under root; the first FindDeep match is switched off.
    /// </summary>
    static void Deactivate(Transform root, params string[] names)
    {
        foreach (string name in names) FindDeep(root, name).gameObject.SetActive(false);
    }

    static Text Label(string name, Transform parent, string text, bool active = true)
    {
        Text label = UI(name, parent, active, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject MainCamera()
    {
        // The MainCamera tag lets Camera.main find it; each scene makes its own.
        GameObject cam = Obj("Main Camera", null, true, typeof(Camera), typeof(FitRes));
        cam.tag = "MainCamera";
        return cam;
    }

    /// <summary>
    /// The order is: service objects first, then the canvas whose two scripts are filled in turn.
    /// Next, the flat result of Fill is moved into panels by name. Last, the panels that start
    /// hidden are switched off.
    /// </summary>
    static void MainZone()
    {
        MainCamera();
        Obj("GameManager", null, true, typeof(GameManager));
        SoundManager sound = Obj("SoundManager", null, true, typeof(SoundManager)).GetComponent<SoundManager>();
        sound.MusicClip = (AudioClip)Assets["MenuMusic"];
        sound.SfxClips = Array.ConvertAll(SfxNames, n => (AudioClip)Assets[n + "Clip"]);
        AdsManager ads = Obj("AdsManager", null, true, typeof(AdsManager)).GetComponent<AdsManager>();
        ads.Banner_Size = AdsManager.BannerSize.Smart;
        ads.Banner_Position = AdsManager.BannerAt.Bottom;
        Obj("RateUsAndMoreGames", null, true, typeof(RateUsAndMoreGames));
        Obj("IAPPurchaserManager", null, true, typeof(IAPPurchaserManager));

        GameObject canvas = UI("Canvas", null, true, typeof(MainUIManager), typeof(DailyRewardHandler));
        Transform root = canvas.transform;
        MainUIManager main = canvas.GetComponent<MainUIManager>();
        Fill(main, root);
        DailyRewardHandler daily = canvas.GetComponent<DailyRewardHandler>();
        // Set before Fill so it is kept: the daily reward's coin text is the first TotalCoinsText,
        // "TotalCoinsText (1)".
        daily.MainTotalCoins = main.TotalCoinsText[0];
        Fill(daily, root);

        // These fields are plain GameObjects, so Fill made bare objects. A Button and an Image
        // make them pressable like the others.
        foreach (GameObject go in new[] { main.MagicWandBtnObj, main.MagicBroomBtnObj, main.FeaturesBtnObj })
            go.AddComponent<Button>().image = go.AddComponent<Image>();
        main.MusicSlider.value = main.SfxSlider.value = 1;
        main.WitchSpeedSlider.maxValue = 5;
        // A second slider named NextLevel sits under the speed slider with the same maximum of 5.
        Slider next = UI("NextLevel", main.WitchSpeedSlider.transform, true, typeof(Slider)).GetComponent<Slider>();
        next.maxValue = 5;

        foreach (Button b in main.StagesBtn)
            foreach (string part in new[] { "Locked", "Unlocked", "Completed" }) UI(part, b.transform);
        Button[][] levels = { main.Stage1Levels, main.Stage2Levels, main.Stage3Levels, main.Stage4Levels, main.Stage5Levels };
        for (int s = 0; s < 5; s++)
        {
            // Each stage gets a hidden page for its level buttons, and a hidden story entry named
            // "1" to "5" under StoryLinePanel.
            Transform page = UI("StageLevels (" + (s + 1) + ")", main.StagesLevelsPanel.transform, false).transform;
            UI((s + 1).ToString(), main.StoryLinePanel.transform, false);
            for (int l = 0; l < 10; l++)
            {
                // Level buttons move from the canvas root onto their page. Each gets a number
                // label from 1 to 10, a Locked marker and a Stars image.
                levels[s][l].transform.SetParent(page);
                Label("Text", levels[s][l].transform, (l + 1).ToString());
                UI("Locked", levels[s][l].transform);
                UI("Stars", levels[s][l].transform, true, typeof(Image));
            }
        }
        Button[][] outfits = { main.WitchHatBtns, main.WitchClothesBtns, main.WitchStockingBtns, main.WitchShoeBtns };
        // Paired with outfits by index, so hats go to the hats holder, clothes to the clothes
        // holder, and so on.
        GameObject[] holders = { main.HatsUpgradeHolderObj, main.ClothesUpgradeHolderObj, main.StockingsUpgradeHolder, main.ShoesUpgradeHolder };
        for (int k = 0; k < 4; k++)
            foreach (Button b in outfits[k])
            {
                b.transform.SetParent(holders[k].transform);
                // Select and Price start hidden, each with a Text child; Select reads SELECT and
                // Price starts empty.
                Label("Text", UI("Select", b.transform, false).transform, "SELECT");
                Label("Text", UI("Price", b.transform, false).transform, "");
            }
        foreach (Button b in new[] { main.FireUpgradeBtn, main.LaserUpgradeBtn, main.ThunderUpgradeBtn, main.ComboUpgradeBtn, main.WitchSpeedUpgradeBtn,
            main.BrownBroomBtn, main.SilverBroomBtn, main.GoldBroomBtn, main.WitchSimpleFireBtn, main.WitchLaserFireBtn, main.WitchThunderFireBtn })
        {
            // Each of these buttons gets an empty amount label and a coin image.
            Label("UpgradeAmountText", b.transform, "");
            UI("CoinImage", b.transform, true, typeof(Image));
        }

        foreach (string panel in new[] { "MainPanel", "SettingsPanel", "StagesPanel", "StoryLinePanel", "StagesLevelsPanel", "IAPPanel" })
            Nest(root, panel, "MainMenuHolder", panel == "MainPanel");
        foreach (string part in new[] { "StagesBtn (1)", "StagesBtn (2)", "StagesBtn (3)", "StagesBtn (4)", "StagesBtn (5)", "TotalStagesUnlockedText" }) Nest(root, part, "StagesPanel");
        Nest(root, "MusicSlider", "SettingsPanel");
        Nest(root, "SfxSlider", "SettingsPanel");
        // The two coin texts go to different panels: (1) here, and (2) into UpgradePanel below.
        Nest(root, "TotalCoinsText (1)", "MainPanel");
        Nest(root, "AllEarnCoinsByVideoBtns (1)", "MainPanel");
        Nest(root, "AllEarnCoinsByVideoBtns (2)", "IAPPanel");
        Nest(root, "CoinsCollectedStatusText", "CoinsCollectedStatusPanel");
        Nest(root, "PurchaseOrNotText", "PurchaseOrNotPanel");
        Nest(root, "LoadingText", "LoadingPanel");
        foreach (string part in new[] { "UpgradesBtnsHolderObj", "UpgradesInfoHolderObj", "TotalCoinsText (2)", "MagicWandBtnObj", "MagicBroomBtnObj", "FeaturesBtnObj" })
            Nest(root, part, "UpgradePanel");
        Nest(root, "FeaturesUpgradeHolderObj", "UpgradePanel", false);
        // The four outfit holders sit hidden inside the hidden features holder.
        foreach (GameObject h in holders) Nest(root, h.name, "FeaturesUpgradeHolderObj", false);
        foreach (string part in new[] { "MagicWandHolder", "MagicBroomHolder", "FeatureHolder", "MagicWandUpgraded", "MagicBroomUpgraded", "CharacterUpgraded" })
            Nest(root, part, "UpgradesInfoHolderObj");
        foreach (string part in new[] { "ComboUpgradeBtn", "ComboSlider", "FireUpgradeBtn", "FireSlider", "LaserUpgradeBtn", "LaserSlider", "ThunderUpgradeBtn", "ThunderSlider",
            "WitchSimpleFireBtn", "WitchLaserFireBtn", "WitchThunderFireBtn" }) Nest(root, part, "MagicWandHolder");
        foreach (string part in new[] { "BrownBroomBtn", "SilverBroomBtn", "GoldBroomBtn" }) Nest(root, part, "MagicBroomHolder");
        Nest(root, "WitchSpeedUpgradeBtn", "FeatureHolder");
        Nest(root, "WitchSpeedSlider", "FeatureHolder");
        GameObject witch = UI("WitchPreview", main.UpgradePanel.transform);
        // Outfit part names come from Fill, e.g. "WitchHats (1)". Each is moved by that name into
        // the preview, hidden.
        foreach (GameObject[] parts in new[] { main.WitchHats, main.WitchClothes, main.WitchStocking, main.WitchShoes })
            foreach (GameObject part in parts) Nest(root, part.name, "WitchPreview", false);
        foreach (string part in new[] { "BrownBroom", "SilverBroom", "GoldBroom", "BrownBroomWitchPart", "SilverBroomWitchPart", "GoldBroomWitchPart" })
            Nest(root, part, "WitchPreview", false);
        foreach (string part in new[] { "Day1", "Day2", "Day3", "Day4", "Day5", "Day6", "RewardInNext", "CollectDailyRewardObj" })
            Nest(root, part, "DailyRewardPanel", !part.StartsWith("Day"));
        Nest(root, "CoinsRewardedText", "CoinsRewardedPanel");
        // This runs after all nesting, so switching off a holder also hides everything moved into
        // it.
        Deactivate(root, "MainMenuHolder", "CoinsCollectedStatusPanel", "LoadingPanel", "UpgradePanel", "PurchaseOrNotPanel", "DailyRewardPanel", "CoinsRewardedPanel");

        main.TapToPlayObj.AddComponent<Image>();
        Flickring flicker = main.TapToPlayObj.AddComponent<Flickring>();
        flicker.RealColor = Color.white;
        flicker.FlickeringColor = new Color(1, 1, 1, 0.3f);
        GameObject logo = UI("Logo", main.MainPanel.transform);
        // The logo starts at y 600, with an end position of y 250 and a ReachInTime of 0.1.
        logo.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 600);
        Lerp lerp = logo.AddComponent<Lerp>();
        lerp.EndPosition = new Vector2(0, 250);
        lerp.ReachInTime = 0.1f;
    }

    static void PlayZone()
    {
        MainCamera();
        // The witch is tagged Player on layer 8, while the enemies made in this file use layer 9.
        GameObject witch = Obj("Witch", null, true, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(PlayerController));
        witch.tag = "Player";
        witch.layer = 8;
        witch.transform.position = new Vector2(-5.4f, 0.3f);
        PlayerController pc = witch.GetComponent<PlayerController>();
        // Filled under the witch's plain transform, so its points and parts are plain objects.
        Fill(pc, witch.transform);
        pc._1BulletPoint.localPosition = new Vector3(1, 0, 0);
        // Each fan's points sit one unit ahead, spread 10 degrees apart around zero. Three points
        // give -10, 0 and 10; two give -5 and 5. Count takes the point count from the digit in the
        // field name.
        foreach (Transform[] fan in new[] { pc._2BulletPoint, pc._3BulletPoint, pc._4BulletPoint, pc._5BulletPoint, pc._6BulletPoint, pc._7BulletPoint })
            for (int i = 0; i < fan.Length; i++)
            {
                fan[i].localPosition = new Vector3(1, 0, 0);
                fan[i].localRotation = Quaternion.Euler(0, 0, (i - (fan.Length - 1) / 2f) * 10);
            }
        // Every outfit and broom part starts switched off.
        foreach (GameObject[] parts in new[] { pc.WitchHats, pc.WitchClothes, pc.WitchStockings, pc.WitchShoes, pc.WitchBroom })
            foreach (GameObject part in parts) part.SetActive(false);
        pc.ResumeParticlesObj.SetActive(false);
        pc.FirePickUpP.SetActive(false);

        GameObject canvas = UI("Canvas", null, true, typeof(PlayUIManager));
        Transform root = canvas.transform;
        PlayUIManager play = canvas.GetComponent<PlayUIManager>();
        // Set before Fill, so the witch made above is kept.
        play.PlayerWitch = witch;
        Fill(play, root);
        play.LevelCompleteCoinsText.gameObject.AddComponent<AudioSource>().clip = (AudioClip)Assets["CoinCount"];
        play.GameOverCoinsText.gameObject.AddComponent<AudioSource>().clip = (AudioClip)Assets["CoinCount"];
        foreach (string part in new[] { "CurrentStageText", "CurrentLevelText", "CoinsText" }) Nest(root, part, "PlayPanel");
        // The complete panel's titles and buttons start hidden; its three coin texts stay on.
        foreach (string part in new[] { "LevelCompleteTitleObj", "StageCompleteTitleObj", "NextButton", "LevelCompleteHome", "LevelCompleteFeedback", "DoubleTheCoinsHolder" })
            Nest(root, part, "CompletePanel", false);
        foreach (string part in new[] { "LevelCompleteCoinsText", "PreviousCoinsText", "TotalCoinsText" }) Nest(root, part, "CompletePanel");
        foreach (string part in new[] { "GameOverResumeCoinBtn", "GameOverResumeVideoBtn", "GameOverResumeWithCoinsAmountText" }) Nest(root, part, "GameOverResumePanel");
        foreach (string part in new[] { "GameOverHome", "GameOverFeedback", "GameOverRestart" }) Nest(root, part, "GameOverFinalPanel", false);
        foreach (string part in new[] { "GameOverCoinsText", "GameOverPreviousCoinsText", "GameOverTotalCoinsText" }) Nest(root, part, "GameOverFinalPanel");
        Nest(root, "GameOverResumePanel", "GameOverPanel", false);
        Nest(root, "GameOverFinalPanel", "GameOverPanel", false);
        Nest(root, "GameOverResumeSuccessText", "GameOverResumeResultPanel", false);
        Nest(root, "CantGameOverResumeText", "GameOverResumeResultPanel", false);
        Nest(root, "DoubleCoinsVideoResultText", "DoubleCoinsVideoResultPanel");
        // WaveStatsText starts hidden; WaveHandler switches it on when a new wave begins.
        Deactivate(root, "PausePanel", "GameOverPanel", "GameOverResumeResultPanel", "CompletePanel", "LoadingPanel", "DoubleCoinsVideoResultPanel", "WaveStatsText");

        FirePooling fire = Obj("FirePooling", null, true, typeof(FirePooling)).GetComponent<FirePooling>();
        fire.FireAmount = 20;
        fire.isPoolGrow = true;
        fire.maxGrowAmount = 40;
        Obj("HitsPooling", null, true, typeof(HitsPooling));

        EnvManager env = Obj("EnvManager", null, true, typeof(EnvManager)).GetComponent<EnvManager>();
        GameObject[] envs = new GameObject[5];
        GameObject[][] tiles = new GameObject[5][];
        // Five environments, all hidden, each with three tiles one tile width apart, at x 0, 19.15
        // and 38.3. Each tile has three art variants, with only the first on.
        for (int e = 0; e < 5; e++)
        {
            envs[e] = Obj("Env" + (e + 1), env.transform, false);
            tiles[e] = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                tiles[e][i] = Obj("Env" + (e + 1) + "TilesToPool (" + (i + 1) + ")", envs[e].transform, true, typeof(TileMovement));
                tiles[e][i].transform.position = new Vector2(i * TileMovement.TileWidth, 0);
                for (int v = 0; v < 3; v++) Obj("Variant (" + (v + 1) + ")", tiles[e][i].transform, v == 0, typeof(SpriteRenderer));
            }
        }
        env.Env1 = envs[0]; env.Env2 = envs[1]; env.Env3 = envs[2]; env.Env4 = envs[3]; env.Env5 = envs[4];
        env.Env1TilesToPool = tiles[0]; env.Env2TilesToPool = tiles[1]; env.Env3TilesToPool = tiles[2]; env.Env4TilesToPool = tiles[3]; env.Env5TilesToPool = tiles[4];

        Obj("FlyingBirdsManager", null, true, typeof(FlyingBirdsManager));
        Obj("CloudsManager", null, true, typeof(CloudsManager));
        Obj("Laugh", null, true, typeof(AudioSource), typeof(PlayLaough));
    }

    static readonly List<GameObject> made = new List<GameObject>();

    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = Obj(name, null, true, components);
        made.Add(go);
        return go;
    }

    static void Prefabs()
    {
        // Damage rate follows the index: SimpleFire 1, LaserFire 2, ThunderFire 3.
        string[] fires = { "SimpleFire", "LaserFire", "ThunderFire" };
        for (int i = 0; i < fires.Length; i++)
        {
            GameObject fire = Prefab(fires[i], typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Fire));
            fire.tag = "Fire";
            fire.GetComponent<Fire>().ThisFireDamageRate = i + 1;
        }
        Prefab("EnemyHitP", typeof(AutoDisableHitP));
        // CoinsOnKill has no components of its own, only an empty Text child.
        Label("Text", Prefab("CoinsOnKill").transform, "");
        Prefab("CoinPickUp", typeof(SpriteRenderer), typeof(BoxCollider2D)).tag = "PickUpCoin";
        Prefab("FirePickUp", typeof(SpriteRenderer), typeof(BoxCollider2D)).tag = "PickUpFire";
        Prefab("SimpleFireEnemy", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(FireEnemy)).layer = 9;
        // FireWave1 fans its three shots at -15, 0 and 15 degrees; FireWave2 stacks them at y
        // -1.5, 0 and 1.5.
        for (int w = 1; w <= 2; w++)
        {
            GameObject wave = Prefab("FireWave" + w);
            for (int i = 0; i < 3; i++)
            {
                GameObject shot = Obj("BossFire", wave.transform, true, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(FireEnemy));
                shot.layer = 9;
                if (w == 1) shot.transform.localRotation = Quaternion.Euler(0, 0, (i - 1) * 15);
                else shot.transform.localPosition = new Vector3(0, (i - 1) * 1.5f, 0);
            }
        }
        Prefab("Bird", typeof(SpriteRenderer), typeof(Bird));
        Prefab("Cloud", typeof(SpriteRenderer), typeof(Cloud));
        for (int i = 1; i <= 19; i++)
        {
            GameObject enemy = Prefab("Enemy" + i, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Enemy));
            enemy.layer = 9;
            // Every enemy names Hit1 as its kill particle, which matches the Hit1 prefab made
            // below.
            enemy.GetComponent<Enemy>().KillParticleName = "Hit1";
        }
        foreach (string art in new[] { "Hit1", "Hit2", "PlayerDeathSkulls", "BigEnemyDeathSkull", "FireWorks" }) Prefab(art);
        // Fifty level prefabs, Stage1Level1 to Stage5Level10, all with one layout.
        for (int s = 1; s <= 5; s++)
            for (int l = 1; l <= 10; l++) Level("Stage" + s + "Level" + l);
        // Registered by object name, so each name made above must be unique. Clearing the list
        // keeps a later run from registering these again.
        foreach (GameObject prefab in made) Resources.Register(prefab.name, prefab);
        made.Clear();
    }

    // One small layout for every level: a wave of two enemies, then a wave with the boss.
    static void Level(string name)
    {
        // WaveHandler reads its children as waves in order, so Wave1 is made active and Wave2
        // hidden.
        GameObject level = Prefab(name, typeof(WaveHandler));
        Transform wave1 = Obj("Wave1", level.transform, true, typeof(WaveIns)).transform;
        // Bat1 starts at (12, 3) and moves through (8, 2.5) then (4, 2), dropping a coin when
        // killed.
        Bat("Bat1", wave1, new Vector2(12, 3), EnemyNew.GenerateOnKill.Coin, false, new Vector3(8, 2.5f, 0), new Vector3(4, 2, 0));
        Bat("Bat2", wave1, new Vector2(12, -3), EnemyNew.GenerateOnKill.PickUp, false, new Vector3(8, -2.5f, 0), new Vector3(4, -2, 0));
        Transform wave2 = Obj("Wave2", level.transform, false, typeof(WaveIns)).transform;
        // Bat3 attacks forward and drops nothing.
        Bat("Bat3", wave2, new Vector2(12, 0), EnemyNew.GenerateOnKill.None, true, new Vector3(8, 0.5f, 0), new Vector3(3, -3, 0));
        // The boss starts at (13, 0) on the enemy layer, with its FirePoint one unit to its left.
        GameObject boss = Obj("Boss", wave2, true, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(BigEnemy));
        boss.layer = 9;
        boss.transform.position = new Vector2(13, 0);
        BigEnemy big = boss.GetComponent<BigEnemy>();
        big.FirePoint = Obj("FirePoint", boss.transform).transform;
        big.FirePoint.localPosition = new Vector3(-1, 0, 0);
        UI("HealthBar", boss.transform, true, typeof(Slider));
        big.KillMeAfterThisFire = 5;
        big.IsInLoop = true;
        big.EaseTypePath = Ease.InOutSine;
        // The boss loops through three points with a one-second wait at each. Its fire wave names
        // match the FireWave prefabs.
        big.WavePathPoints = new[] { new Vector3(6, 2.5f, 0), new Vector3(6, -2.5f, 0), new Vector3(6, 0, 0) };
        big.WavePathPointsWait = new[] { 1f, 1f, 1f };
        big.FireWavesName = new[] { "FireWave1", "FireWave2" };
    }

    /// <summary>
    /// Every bat is tagged Enemy on layer 9, with fire rate 3 and a three-second path. IsPathLookAt
    /// is always the opposite of attacks.
    /// </summary>
    static void Bat(string name, Transform wave, Vector2 start, EnemyNew.GenerateOnKill drop, bool attacks, params Vector3[] path)
    {
        GameObject go = Obj(name, wave, true, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(EnemyNew), typeof(MyMovement));
        go.tag = "Enemy";
        go.layer = 9;
        go.transform.position = start;
        EnemyNew enemy = go.GetComponent<EnemyNew>();
        enemy.CanFire = true;
        enemy.FireRate = 3;
        enemy.generateOnKill = drop;
        MyMovement move = go.GetComponent<MyMovement>();
        move.MyMovementPath = path;
        move.PathCompleteDuration = 3;
        move.IsFarwordAttack = attacks;
        move.IsPathLookAt = !attacks;
        move.easetypePath = Ease.Linear;
        move.Easetypemove = Ease.InOutSine;
    }
}
