/*
 * Keeps a single GameManager alive across scene loads and, on the first Awake, writes default save
 * data into PlayerPrefs for coins, stages, levels, wardrobe items, power-ups and per-stage art
 * boards. Each default is written only when its key is missing, so existing progress is left
 * alone, and any key added to this list is filled in for existing players on their next launch.
 * Boolean flags are stored as the strings "Yes" or "No", and numbered series start at 1. In each
 * numbered series here that has an unlock flag or a price, item 1 starts unlocked and free. The
 * public static fields carry session state between scenes without needing the instance, and they
 * reset only when the app restarts.
 */
using UnityEngine;
using DG.Tweening;

public class GameManager : MonoBehaviour
{
    private static GameManager instance;

    public static GameManager Instance
    {
        get
        {
            // Creates the manager on demand. A new GameObject is active, so AddComponent runs
            // Awake straight away, while instance is still null. Awake then registers the object
            // and seeds the defaults, and the assignment here stores that same object again.
            if (instance == null)
            {
                instance = new GameObject("GameManager").AddComponent<GameManager>();
            }
            return instance;
        }
    }    

    /// <summary>
    /// These two static fields start at 1 and are kept apart from the "CurrentStage" PlayerPrefs
    /// key seeded below, so each value has to be set on its own.
    /// </summary>
    public static int CurrentStage = 1;
    public static int CurrentStageLevel = 1;
    public static string PlaySceneWatchingRewardedAdFor = string.Empty;
    public static bool IsResumedWithCoins;
    public static bool IsResumedWithVideo;
    public static bool IsMainRewardedAdShown;
    public static bool CameFromPlayZone;

    private void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;   // Stops device from sleeping and turning itself off.
        Application.targetFrameRate = 60;                   // Make game run at 60 fps.

        // Unity's bool conversion is false both for null and for a destroyed object. A second
        // GameManager arriving with a later scene is removed in the same frame, so the seeding
        // below runs once per app run, on the first instance only.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            // DOTween is set up only on the surviving instance, so it is not set up again by each
            // duplicate.
            DOTween.Init();
            instance = this;
            // Without this the manager and its registration would be lost on the next scene load,
            // and the Instance getter would create a fresh one.
            DontDestroyOnLoad(gameObject);

            // A first run starts with 100 coins, and an existing balance is never overwritten.
            if (!PlayerPrefs.HasKey("TotalCoins"))
            {
                PlayerPrefs.SetInt("TotalCoins", 100);
            }

            #region Stage Progress Tracking Codes
            // Seeds the five stage flags, for example "Stage3IsUnlocked" = "No". Only stage 1
            // starts unlocked, and no stage starts completed.
            for (int l = 1; l <= 5; l++)
            {
                if (!PlayerPrefs.HasKey("Stage" + l + "IsUnlocked"))
                {
                    if (l == 1)
                    {
                        PlayerPrefs.SetString("Stage" + l + "IsUnlocked", "Yes");
                    }
                    else
                    {
                        PlayerPrefs.SetString("Stage" + l + "IsUnlocked", "No");
                    }
                }

                if (!PlayerPrefs.HasKey("Stage" + l + "IsCompleted"))
                {
                    PlayerPrefs.SetString("Stage" + l + "IsCompleted", "No");
                }
            }

            if (!PlayerPrefs.HasKey("CurrentStage"))
            {
                PlayerPrefs.SetInt("CurrentStage", 1);
            }

            // Seeds 5 × 10 = 50 level entries with keys such as "Stage2Level7IsUnlocked". Level 1
            // of every stage starts unlocked, even when the stage itself is locked.
            for (int l = 1; l <= 5; l++)
            {
                for (int m = 1; m <= 10; m++)
                {
                    if (!PlayerPrefs.HasKey("Stage" + l + "Level" + m + "IsUnlocked"))
                    {
                        if (m == 1)
                        {
                            PlayerPrefs.SetString("Stage" + l + "Level" + m + "IsUnlocked", "Yes");
                        }
                        else
                        {
                            PlayerPrefs.SetString("Stage" + l + "Level" + m + "IsUnlocked", "No");
                        }
                    }

                    if (!PlayerPrefs.HasKey("Stage" + l + "Level" + m + "IsCompleted"))
                    {
                        PlayerPrefs.SetString("Stage" + l + "Level" + m + "IsCompleted", "No");
                    }
                }
            }
            #endregion

            #region Hats Tracking Codes
            // Eight hats. The price is 75 × (index − 1), so hat 1 costs 0, hat 2 costs 75 and hat
            // 8 costs 525.
            for (int l = 1; l <= 8; l++)
            {
                if (!PlayerPrefs.HasKey("Hat" + l + "IsUnlocked"))
                {
                    if (l == 1)
                    {
                        PlayerPrefs.SetString("Hat" + l + "IsUnlocked", "Yes");
                    }
                    else
                    {
                        PlayerPrefs.SetString("Hat" + l + "IsUnlocked", "No");
                    }
                }

                if (!PlayerPrefs.HasKey("Hat" + l + "Price"))
                {
                    if (l == 1)
                    {
                        PlayerPrefs.SetInt("Hat" + l + "Price", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Hat" + l + "Price", 75 * (l - 1));
                    }
                }
            }

            // The equipped hat is stored as its 1-based index and starts as hat 1, the one that is
            // free and already unlocked.
            if (!PlayerPrefs.HasKey("CurrentHat"))
            {
                PlayerPrefs.SetInt("CurrentHat", 1);
            }
            #endregion

            #region Clothes Tracking Codes
            // Eight outfits at the higher rate of 200 × (index − 1), so outfit 2 costs 200 and
            // outfit 8 costs 1400.
            for (int l = 1; l <= 8; l++)
            {
                if (!PlayerPrefs.HasKey("Clothes" + l + "IsUnlocked"))
                {
                    if (l == 1)
                    {
                        PlayerPrefs.SetString("Clothes" + l + "IsUnlocked", "Yes");
                    }
                    else
                    {
                        PlayerPrefs.SetString("Clothes" + l + "IsUnlocked", "No");
                    }
                }

                if (!PlayerPrefs.HasKey("Clothes" + l + "Price"))
                {
                    if (l == 1)
                    {
                        PlayerPrefs.SetInt("Clothes" + l + "Price", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Clothes" + l + "Price", 200 * (l - 1));
                    }
                }
            }

            if (!PlayerPrefs.HasKey("CurrentClothes"))
            {
                PlayerPrefs.SetInt("CurrentClothes", 1);
            }
            #endregion

            #region Stockings Tracking Codes
            // Stockings use the same 75-per-step pricing as hats, from 0 up to 525.
            for (int l = 1; l <= 8; l++)
            {
                if (!PlayerPrefs.HasKey("Stocking" + l + "IsUnlocked"))
                {
                    if (l == 1)
                    {
                        PlayerPrefs.SetString("Stocking" + l + "IsUnlocked", "Yes");
                    }
                    else
                    {
                        PlayerPrefs.SetString("Stocking" + l + "IsUnlocked", "No");
                    }
                }

                if (!PlayerPrefs.HasKey("Stocking" + l + "Price"))
                {
                    if (l == 1)
                    {
                        PlayerPrefs.SetInt("Stocking" + l + "Price", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Stocking" + l + "Price", 75 * (l - 1));
                    }
                }
            }

            if (!PlayerPrefs.HasKey("CurrentStocking"))
            {
                PlayerPrefs.SetInt("CurrentStocking", 1);
            }
            #endregion

            #region Shoes Tracking Codes
            // Shoes use the same 75-per-step pricing, from 0 up to 525.
            for (int l = 1; l <= 8; l++)
            {
                if (!PlayerPrefs.HasKey("Shoe" + l + "IsUnlocked"))
                {
                    if (l == 1)
                    {
                        PlayerPrefs.SetString("Shoe" + l + "IsUnlocked", "Yes");
                    }
                    else
                    {
                        PlayerPrefs.SetString("Shoe" + l + "IsUnlocked", "No");
                    }
                }

                if (!PlayerPrefs.HasKey("Shoe" + l + "Price"))
                {
                    if (l == 1)
                    {
                        PlayerPrefs.SetInt("Shoe" + l + "Price", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Shoe" + l + "Price", 75 * (l - 1));
                    }
                }
            }

            if (!PlayerPrefs.HasKey("CurrentShoe"))
            {
                PlayerPrefs.SetInt("CurrentShoe", 1);
            }
            #endregion

            #region Power Up Tracking Codes
            //Witch Fire
            if (!PlayerPrefs.HasKey("CurrentWitchFire"))
            {
                // Unlike the wardrobe items, the selected fire is stored as a name string, not as
                // an index.
                PlayerPrefs.SetString("CurrentWitchFire", "SimpleFire");
            }

            // Three fire tiers priced 0, 1000 and 2000, and only tier 1 starts unlocked.
            for (int l = 1; l <= 3; l++)
            {
                if (!PlayerPrefs.HasKey("WitchFire" + l + "UpgradePrice"))
                {
                    if (l == 1)
                    {
                        PlayerPrefs.SetInt("WitchFire" + l + "UpgradePrice", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("WitchFire" + l + "UpgradePrice", 1000 * (l - 1));
                    }
                }

                if (!PlayerPrefs.HasKey("WitchFire" + l + "IsUnlocked"))
                {
                    if (l == 1)
                    {
                        PlayerPrefs.SetString("WitchFire" + l + "IsUnlocked", "Yes");
                    }
                    else
                    {
                        PlayerPrefs.SetString("WitchFire" + l + "IsUnlocked", "No");
                    }
                }
            }

            //Half Combo
            if (!PlayerPrefs.HasKey("ComboUpgradePrice"))
            {
                // The combo upgrade is one purchase: a fixed price of 4000 and a single flag, with
                // no numbered tiers.
                PlayerPrefs.SetInt("ComboUpgradePrice", 4000);
            }

            if (!PlayerPrefs.HasKey("IsComboUpgraded"))
            {
                PlayerPrefs.SetString("IsComboUpgraded", "No");
            }

            //Witch Speed
            for (int l = 1; l <= 5; l++)
            {
                // Speed tier 1 is free and tiers 2 to 5 each cost a flat 500. Speed has no
                // per-tier IsUnlocked keys, so progress is held only in the two keys seeded next.
                if (!PlayerPrefs.HasKey("WitchSpeed" + l + "UpgradePrice"))
                {
                    if (l == 1)
                    {
                        PlayerPrefs.SetInt("WitchSpeed" + l + "UpgradePrice", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("WitchSpeed" + l + "UpgradePrice", 500);
                    }
                }
            }

            // The next speed tier and the current speed value are seeded as separate keys, so
            // changing one does not change the other.
            if (!PlayerPrefs.HasKey("CurrentWitchSpeedUpgrade"))
            {
                PlayerPrefs.SetInt("CurrentWitchSpeedUpgrade", 2);
            }

            if (!PlayerPrefs.HasKey("CurrentWitchSpeed"))
            {
                PlayerPrefs.SetInt("CurrentWitchSpeed", 5);
            }

            //Broom
            if (!PlayerPrefs.HasKey("CurrentBroom"))
            {
                // Like the fire, the selected broom is stored by name.
                PlayerPrefs.SetString("CurrentBroom", "BrownBroom");
            }

            // Three broom tiers priced 0, 1000 and 2000, as the fire tiers are, and only broom 1
            // starts unlocked.
            for (int l = 1; l <= 3; l++)
            {
                if (!PlayerPrefs.HasKey("Broom" + l + "UpgradePrice"))
                {
                    if (l == 1)
                    {
                        PlayerPrefs.SetInt("Broom" + l + "UpgradePrice", 0);
                    }
                    else
                    {
                        PlayerPrefs.SetInt("Broom" + l + "UpgradePrice", 1000 * (l - 1));
                    }
                }

                if (!PlayerPrefs.HasKey("Broom" + l + "IsUnlocked"))
                {
                    if (l == 1)
                    {
                        PlayerPrefs.SetString("Broom" + l + "IsUnlocked", "Yes");
                    }
                    else
                    {
                        PlayerPrefs.SetString("Broom" + l + "IsUnlocked", "No");
                    }
                }
            }
            #endregion
            // Per-stage flag for the art board, seeded "No" for all five stages.
            for (int l = 1; l <= 5; l++)
            {
                if (!PlayerPrefs.HasKey("Stage" + l + "ArtBoardShown"))
                {
                    PlayerPrefs.SetString("Stage" + l + "ArtBoardShown", "No");
                }
            }
        }
    }
}
