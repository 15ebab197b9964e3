/*
 * Runs the main menu scene: it reads saved progress and purchases from PlayerPrefs, shows them on
 * the stage, level, cosmetic and upgrade screens, and then handles every button on those screens.
 * Start paints the whole UI once from keys such as "Stage{n}IsUnlocked", "Hat{n}Price" or
 * "CurrentBroom", where a string flag counts as set only when it equals "Yes". Button handlers
 * switch panels by toggling GameObjects, spend the shared "TotalCoins" integer, and write unlock
 * and selection keys back so that the next Start shows the same state. The CurrentStage field
 * links stage selection, the story panel, the back button and level selection, and a level click
 * loads the "PlayZone" scene through a coroutine. The code also reads and writes static flags on
 * GameManager and calls singleton instances of SoundManager, AdsManager, IAPPurchaserManager and
 * RateUsAndMoreGames.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// MonoBehaviour whose public fields are wired in the scene and whose public methods serve as UI
/// button callbacks; no method here guards against unassigned fields, so each referenced object
/// must be set.
/// </summary>
public class MainUIManager : MonoBehaviour
{

	// ------------------ All Game Objects ----------------------

	//--------- Main Menu Panel Start -----

	public Text[] TotalCoinsText;
	/// <summary>
	/// Its text steps through "Loading ." to "Loading . . ." in LoadLevelCo before the scene
	/// changes.
	/// </summary>
	public Text LoadingText;
	/// <summary>
	/// Holds the reward message for two seconds, then EarnCoinsByVideoResult clears it.
	/// </summary>
	public Text CoinsCollectedStatusText;
	/// <summary>
	/// Filled in by PurchasedOrNot with whatever text its caller passes.
	/// </summary>
	public Text PurchaseOrNotText;

	/// <summary>
	/// Initialised in Start from the saved "MusicVolume" and "SfxVolume" floats, which read as 0
	/// when the keys have never been saved.
	/// </summary>
	public Slider MusicSlider;
	public Slider SfxSlider;

	/// <summary>
	/// Hidden by OnTapToPlayClick, and hidden directly when the scene is entered from PlayZone so
	/// the menu opens on the upgrade panel.
	/// </summary>
	public GameObject TapToPlayObj;

    /// <summary>
    /// Parent of the menu panels, shown after the tap-to-play screen and again when leaving the
    /// upgrade panel.
    /// </summary>
    public GameObject MainMenuHolder;

    /// <summary>
    /// Top-level panels; navigation methods switch them off and on in pairs, so normally one of
    /// them is on at a time.
    /// </summary>
    public GameObject MainPanel;
    public GameObject SettingsPanel;
    public GameObject StagesPanel;
    public GameObject StoryLinePanel;
    public GameObject StagesLevelsPanel;
    public GameObject CoinsCollectedStatusPanel;
    public GameObject LoadingPanel;

    //------- Main Menu Panel End -------

    //------- Upgrade Panel Start ------

    public GameObject UpgradePanel;

	/// <summary>
	/// Top level of the upgrade panel; BackFrom checks which of these is active to decide whether
	/// Back leaves the panel or returns to this level.
	/// </summary>
	public GameObject UpgradesBtnsHolderObj;
	public GameObject UpgradesInfoHolderObj;

	/// <summary>
	/// Container for the four cosmetic sub-views; a category click opens it, and BackFrom closes it
	/// together with every category holder.
	/// </summary>
	public GameObject FeaturesUpgradeHolderObj;

	/// <summary>
	/// Tab buttons; OnOffWandBroomFeature disables the button of the open tab so it cannot be
	/// pressed again.
	/// </summary>
	public GameObject MagicWandBtnObj;
	public GameObject MagicBroomBtnObj;
	public GameObject FeaturesBtnObj;

    /// <summary>
    /// Tab contents, shown one at a time by OnOffWandBroomFeature.
    /// </summary>
    public GameObject MagicWandHolder;
    public GameObject MagicBroomHolder;
    public GameObject FeatureHolder;

    /// <summary>
    /// Shown and hidden alongside the matching tab holder in OnOffWandBroomFeature.
    /// </summary>
    public GameObject MagicWandUpgraded;
    public GameObject MagicBroomUpgraded;
    public GameObject CharacterUpgraded;

    /// <summary>
    /// Category views inside FeaturesUpgradeHolderObj; each category click enables one of them, and
    /// BackFrom disables all four.
    /// </summary>
    public GameObject HatsUpgradeHolderObj;

    public GameObject ClothesUpgradeHolderObj;

    public GameObject StockingsUpgradeHolder;

    public GameObject ShoesUpgradeHolder;

    

    //------- IAP Panel ------

    public GameObject IAPPanel;

    //------- IAP Panel ------

    // -------- Upgrade Panel End ------

    //--------------- Status Panel ------

    public GameObject PurchaseOrNotPanel;

    //------- Witch Feature Start ----

    public Button[] WitchHatBtns;
	/// <summary>
	/// Cosmetic item buttons; element i-1 stands for item number i, and each button needs children
	/// named "Select" and "Price" that carry a Text.
	/// </summary>
	public Button[] WitchClothesBtns;
	public Button[] WitchStockingBtns;
	public Button[] WitchShoeBtns;

	/// <summary>
	/// Models shown on the character, indexed like the button arrays; Start loops items 1 to 8, so
	/// each of these arrays and the button arrays needs at least eight entries.
	/// </summary>
	public GameObject[] WitchHats;
	public GameObject[] WitchClothes;
	public GameObject[] WitchStocking;
	public GameObject[] WitchShoes;

	/// <summary>
	/// 1-based numbers of the item currently worn in each category; Start overwrites them from the
	/// saved "CurrentHat", "CurrentClothes", "CurrentStocking" and "CurrentShoe" keys.
	/// </summary>
	private int CurrentHatShowing = 1;
	private int CurrentClothesShowing = 1;
	private int CurrentStockingShowing = 1;
	private int CurrentShoeShowing = 1;

	//------- Witch Fire Upgrade Start -------

	public Button FireUpgradeBtn;
	/// <summary>
	/// Each upgrade button needs children named "UpgradeAmountText" and "CoinImage" when it is
	/// switched to the finished state.
	/// </summary>
	public Button LaserUpgradeBtn;
	public Button ThunderUpgradeBtn;
	public Button ComboUpgradeBtn;

	public Slider FireSlider;
	public Slider LaserSlider;
	public Slider ThunderSlider;
	public Slider ComboSlider;

	private int CurrentFireUpgrade = 1;
	private int CurrentLaserUpgrade = 1;
	private int CurrentThunderUpgrade = 1;
	private int CurrentComboUpgrade = 1;


	//---------Witch Fire Upgrade End --------

	//------- Witch Speed Upgrade Start ------

	public Button WitchSpeedUpgradeBtn;

	/// <summary>
	/// Its value is the number of bought speed levels (level minus one), and its second Slider
	/// component from GetComponentsInChildren shows one more than that.
	/// </summary>
	public Slider WitchSpeedSlider;

	/// <summary>
	/// Next purchasable speed level, 1 to 5, taken from "CurrentWitchSpeedUpgrade"; any value above
	/// 5 means all levels are bought.
	/// </summary>
	private int CurrentWitchSpeedUpgrade = 1;

	//------- Witch Speed Upgrade End ------

	//------- Magic Broom Upgrade Start ------

	public GameObject BrownBroom;
	/// <summary>
	/// Broom models and their matching parts on the character are turned on and off in pairs by
	/// BroomOnOff.
	/// </summary>
	public GameObject SilverBroom;
	public GameObject GoldBroom;

	public GameObject BrownBroomWitchPart;
	public GameObject SilverBroomWitchPart;
	public GameObject GoldBroomWitchPart;

	/// <summary>
	/// Broom buttons become "Select" or "Selected" through BroomBtnHandle, or show their price
	/// while still locked.
	/// </summary>
	public Button BrownBroomBtn;
	public Button SilverBroomBtn;
	public Button GoldBroomBtn;

	// ------- Witch Fire UI Start --------

	public Sprite UnlockedSprite;

	/// <summary>
	/// Fire type buttons get the same treatment as the broom buttons through WitchFireBtnHandle,
	/// and both handlers apply UnlockedSprite.
	/// </summary>
	public Button WitchSimpleFireBtn;
	public Button WitchLaserFireBtn;
	public Button WitchThunderFireBtn;

	// ------- Witch Fire UI End ------

	//------- Magic UI End -------------


	//----------- Upgrade Panel End ------- 

	//----------- Stages Panel Start -----

	public Button[] StagesBtn;
	/// <summary>
	/// Shows the highest unlocked stage number over a fixed total of five.
	/// </summary>
	public Text TotalStagesUnlockedText;

	/// <summary>
	/// Level buttons for each stage, indexed so that element i-1 is level i; each needs children
	/// named "Text", "Locked" and "Stars", and "Stars" needs an Image.
	/// </summary>
	public Button[] Stage1Levels;

	public Button[] Stage2Levels;

	public Button[] Stage3Levels;

	public Button[] Stage4Levels;

	public Button[] Stage5Levels;

    /// <summary>
    /// FilledStar marks completed levels, NotFilledStar marks locked ones, and LockedLevelSprite
    /// replaces the whole button image of a locked level.
    /// </summary>
    public Sprite FilledStar;
    public Sprite NotFilledStar;
    public Sprite LockedLevelSprite;

    //--------- Stages Panel End -----

    //-------- Others -------
    private int CurrentStage = 1;

    /// <summary>
    /// Buttons that offer coins for a rewarded video; all of them are shown or hidden together.
    /// </summary>
    public GameObject[] AllEarnCoinsByVideoBtns;
    /// <summary>
    /// Counts calls to FakeCoins within one instance of this component and starts at zero each time
    /// the scene loads.
    /// </summary>
    private int fakecoinscount = 0;
    /// <summary>
    /// Coins added for each successful rewarded video, for example 1200 becomes 1250 with the
    /// default of 50.
    /// </summary>
    public int RewardedVideoCoins = 50;



    // ---------------------------------------------------------


    // ---------------------- Start ---------------------
    void Start()
    {
        // Sets time scale back to 1 so that anything in this scene driven by scaled time runs at
        // normal speed, whatever scale was left set before the scene loaded.
        Time.timeScale = 1;
        // The upgrade popup starts on the wand tab each time the scene loads.
        OnOffWandBroomFeature(true, false, false);
        #region StagesCheck
        // Each unlocked stage overwrites the counter text, so it ends on the highest unlocked
        // stage, and not on a count: with stages 1 and 3 unlocked it reads "03/05".
        for (int i = 1; i <= StagesBtn.Length; i++)
        {
            if (PlayerPrefs.GetString("Stage" + i.ToString() + "IsUnlocked").Equals("Yes"))
            {
                TotalStagesUnlockedText.text = i.ToString("00") + "/05";
                // Transform.Find returns null when a child name does not match, so a renamed
                // "Locked", "Unlocked" or "Completed" child would stop Start with an exception.
                StagesBtn[i - 1].transform.Find("Locked").gameObject.SetActive(false);
                StagesBtn[i - 1].transform.Find("Unlocked").gameObject.SetActive(true);

                if (PlayerPrefs.GetString("Stage" + i.ToString() + "IsCompleted").Equals("Yes"))
                {
                    StagesBtn[i - 1].transform.Find("Completed").gameObject.SetActive(true);
                    // A completed stage stays visible with its "Completed" marker but cannot be
                    // clicked.
                    StagesBtn[i - 1].interactable = false;
                }
                else
                {
                    StagesBtn[i - 1].transform.Find("Completed").gameObject.SetActive(false);
                    StagesBtn[i - 1].interactable = true;
                }
            }
            else
            {
                StagesBtn[i - 1].transform.Find("Locked").gameObject.SetActive(true);
                StagesBtn[i - 1].transform.Find("Unlocked").gameObject.SetActive(false);
                StagesBtn[i - 1].transform.Find("Completed").gameObject.SetActive(false);
            }
        }

        //---------- Stage1 Levels Check -------

        for (int j = 1; j <= Stage1Levels.Length; j++)
        {
            // The key is built the same way OnStageLevelSelected builds it, so
            // "Stage1Level4IsUnlocked" governs both how level 4 looks here and whether clicking it
            // loads the level.
            if (PlayerPrefs.GetString("Stage1Level" + j.ToString() + "IsUnlocked").Equals("Yes"))
            {

                Stage1Levels[j - 1].transform.Find("Text").gameObject.SetActive(true);

                Stage1Levels[j - 1].transform.Find("Locked").gameObject.SetActive(false);

                if (PlayerPrefs.GetString("Stage1Level" + j.ToString() + "IsCompleted").Equals("Yes"))
                {
                    Stage1Levels[j - 1].transform.Find("Stars").GetComponent<Image>().sprite = FilledStar;

                    // Completed levels get the filled star and are disabled, so they cannot be
                    // replayed from this menu.
                    Stage1Levels[j - 1].interactable = false;
                }
                else
                {
                    Stage1Levels[j - 1].interactable = true;
                }
            }
            else
            {
                // A locked level hides its number, shows the lock, shows an empty star and swaps
                // its button image; unlocked levels keep the image set in the scene.
                Stage1Levels[j - 1].transform.Find("Text").gameObject.SetActive(false);

                Stage1Levels[j - 1].transform.Find("Locked").gameObject.SetActive(true);

                Stage1Levels[j - 1].transform.Find("Stars").GetComponent<Image>().sprite = NotFilledStar;

                Stage1Levels[j - 1].image.sprite = LockedLevelSprite;
            }
        }

        //---------- Stage2 Levels Check -------

        for (int i = 1; i <= Stage2Levels.Length; i++)
        {
            // Stage 2 repeats the stage 1 pass with the "Stage2Level" key prefix.
            if (PlayerPrefs.GetString("Stage2Level" + i.ToString() + "IsUnlocked").Equals("Yes"))
            {

                Stage2Levels[i - 1].transform.Find("Text").gameObject.SetActive(true);

                Stage2Levels[i - 1].transform.Find("Locked").gameObject.SetActive(false);

                if (PlayerPrefs.GetString("Stage2Level" + i.ToString() + "IsCompleted").Equals("Yes"))
                {
                    Stage2Levels[i - 1].transform.Find("Stars").GetComponent<Image>().sprite = FilledStar;

                    Stage2Levels[i - 1].interactable = false;
                }
                else
                {
                    Stage2Levels[i - 1].interactable = true;
                }
            }
            else
            {
                Stage2Levels[i - 1].transform.Find("Text").gameObject.SetActive(false);

                Stage2Levels[i - 1].transform.Find("Locked").gameObject.SetActive(true);
                Stage2Levels[i - 1].transform.Find("Stars").GetComponent<Image>().sprite = NotFilledStar;

                Stage2Levels[i - 1].image.sprite = LockedLevelSprite;
            }
        }



        //---------- Stage3 Levels Check -------

        for (int i = 1; i <= Stage3Levels.Length; i++)
        {
            // Same pass for stage 3 with the "Stage3Level" prefix.
            if (PlayerPrefs.GetString("Stage3Level" + i.ToString() + "IsUnlocked").Equals("Yes"))
            {

                Stage3Levels[i - 1].transform.Find("Text").gameObject.SetActive(true);

                Stage3Levels[i - 1].transform.Find("Locked").gameObject.SetActive(false);

                if (PlayerPrefs.GetString("Stage3Level" + i.ToString() + "IsCompleted").Equals("Yes"))
                {
                    Stage3Levels[i - 1].transform.Find("Stars").GetComponent<Image>().sprite = FilledStar;

                    Stage3Levels[i - 1].interactable = false;
                }
                else
                {
                    Stage3Levels[i - 1].interactable = true;
                }
            }
            else
            {
                Stage3Levels[i - 1].transform.Find("Text").gameObject.SetActive(false);

                Stage3Levels[i - 1].transform.Find("Locked").gameObject.SetActive(true);

                Stage3Levels[i - 1].transform.Find("Stars").GetComponent<Image>().sprite = NotFilledStar;

                Stage3Levels[i - 1].image.sprite = LockedLevelSprite;
            }
        }



        //---------- Stage4 Levels Check -------

        for (int i = 1; i <= Stage4Levels.Length; i++)
        {
            // Same pass for stage 4 with the "Stage4Level" prefix.
            if (PlayerPrefs.GetString("Stage4Level" + i.ToString() + "IsUnlocked").Equals("Yes"))
            {

                Stage4Levels[i - 1].transform.Find("Text").gameObject.SetActive(true);

                Stage4Levels[i - 1].transform.Find("Locked").gameObject.SetActive(false);

                if (PlayerPrefs.GetString("Stage4Level" + i.ToString() + "IsCompleted").Equals("Yes"))
                {
                    Stage4Levels[i - 1].transform.Find("Stars").GetComponent<Image>().sprite = FilledStar;

                    Stage4Levels[i - 1].interactable = false;
                }
                else
                {
                    Stage4Levels[i - 1].interactable = true;
                }
            }
            else
            {
                Stage4Levels[i - 1].transform.Find("Text").gameObject.SetActive(false);

                Stage4Levels[i - 1].transform.Find("Locked").gameObject.SetActive(true);

                Stage4Levels[i - 1].transform.Find("Stars").GetComponent<Image>().sprite = NotFilledStar;

                Stage4Levels[i - 1].image.sprite = LockedLevelSprite;
            }
        }



        //---------- Stage5 Levels Check -------

        for (int i = 1; i <= Stage5Levels.Length; i++)
        {
            // Same pass for stage 5 with the "Stage5Level" prefix.
            if (PlayerPrefs.GetString("Stage5Level" + i.ToString() + "IsUnlocked").Equals("Yes"))
            {

                Stage5Levels[i - 1].transform.Find("Text").gameObject.SetActive(true);

                Stage5Levels[i - 1].transform.Find("Locked").gameObject.SetActive(false);

                if (PlayerPrefs.GetString("Stage5Level" + i.ToString() + "IsCompleted").Equals("Yes"))
                {
                    Stage5Levels[i - 1].transform.Find("Stars").GetComponent<Image>().sprite = FilledStar;

                    Stage5Levels[i - 1].interactable = false;
                }
                else
                {
                    Stage5Levels[i - 1].interactable = true;
                }
            }
            else
            {
                Stage5Levels[i - 1].transform.Find("Text").gameObject.SetActive(false);

                Stage5Levels[i - 1].transform.Find("Locked").gameObject.SetActive(true);

                Stage5Levels[i - 1].transform.Find("Stars").GetComponent<Image>().sprite = NotFilledStar;

                Stage5Levels[i - 1].image.sprite = LockedLevelSprite;
            }
        }

        #endregion

        #region UpgradePanelCheck

        #region WitchFeatureCheck
        //------- Witch Hats Check Start -------
        CurrentHatShowing = PlayerPrefs.GetInt("CurrentHat");
        // CurrentHat must already hold a value from 1 to 8, because a missing key reads as 0 and
        // SelectHatInternal would then index -1; the loop only turns "Select" or "Price" on and
        // never switches either of them off.
        for (int i = 1; i <= 8; i++)
        {
            // An owned hat shows "SELECT", while a locked one shows its price read from
            // "Hat{i}Price", for example "Hat3Price" for the third button.
            if (PlayerPrefs.GetString("Hat" + i.ToString() + "IsUnlocked").Equals("Yes"))
            {
                WitchHatBtns[i - 1].transform.Find("Select").gameObject.SetActive(true);
                WitchHatBtns[i - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";

            }
            else
            {
                WitchHatBtns[i - 1].transform.Find("Price").gameObject.SetActive(true);

                WitchHatBtns[i - 1].transform.Find("Price").GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Hat" + i.ToString() + "Price").ToString();
            }
        }
        // Runs after the loop so that the worn hat's "SELECTED" label, black colour and hidden
        // price replace the generic "SELECT" set above.
        SelectHatInternal();

        //------- Witch Hats Check End -------

        //------- Witch Clothes Check Start -------

        CurrentClothesShowing = PlayerPrefs.GetInt("CurrentClothes");

        // Clothes use the same pass as hats, with the keys "Clothes{i}IsUnlocked" and
        // "Clothes{i}Price" and the saved "CurrentClothes".
        for (int i = 1; i <= 8; i++)
        {
            if (PlayerPrefs.GetString("Clothes" + i.ToString() + "IsUnlocked").Equals("Yes"))
            {
                WitchClothesBtns[i - 1].transform.Find("Select").gameObject.SetActive(true);
                WitchClothesBtns[i - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";

            }
            else
            {
                WitchClothesBtns[i - 1].transform.Find("Price").gameObject.SetActive(true);

                WitchClothesBtns[i - 1].transform.Find("Price").GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Clothes" + i.ToString() + "Price").ToString();
            }
        }
        // Marks the worn clothes after the loop, for the same reason as with hats.
        SelectClothesInternal();

        //------- Witch Clothes Check End -------

        //------- Witch Stocking Start -------

        CurrentStockingShowing = PlayerPrefs.GetInt("CurrentStocking");

        // Stockings follow the same pattern, with the keys prefixed "Stocking".
        for (int i = 1; i <= 8; i++)
        {
            if (PlayerPrefs.GetString("Stocking" + i.ToString() + "IsUnlocked").Equals("Yes"))
            {
                WitchStockingBtns[i - 1].transform.Find("Select").gameObject.SetActive(true);
                WitchStockingBtns[i - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";

            }
            else
            {
                WitchStockingBtns[i - 1].transform.Find("Price").gameObject.SetActive(true);

                WitchStockingBtns[i - 1].transform.Find("Price").GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Stocking" + i.ToString() + "Price").ToString();
            }
        }
        // Marks the worn stocking after the loop.
        SelectStockingInternal();

        //------- Witch Stocking End -------

        //------- Witch Shoe Start -------

        CurrentShoeShowing = PlayerPrefs.GetInt("CurrentShoe");

        // Shoes follow the same pattern, with the keys prefixed "Shoe".
        for (int i = 1; i <= 8; i++)
            {
                if (PlayerPrefs.GetString("Shoe" + i.ToString() + "IsUnlocked").Equals("Yes"))
                {
                    WitchShoeBtns[i - 1].transform.Find("Select").gameObject.SetActive(true);
                    WitchShoeBtns[i - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";

                }
                else
                {
                    WitchShoeBtns[i - 1].transform.Find("Price").gameObject.SetActive(true);

                    WitchShoeBtns[i - 1].transform.Find("Price").GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Shoe" + i.ToString() + "Price").ToString();
                }
            }
            // Marks the worn shoes after the loop.
            SelectShoeInternal();

            //------- Witch Shoe End -------
        #endregion

        #region WitchFireCheck
        if (PlayerPrefs.GetString("IsComboUpgraded").Equals("Yes"))
        {
            // Once bought, the combo button is put into its finished state: disabled, label
            // "Upgraded" moved to x 0 with its y kept, and the coin icon hidden, which matches
            // what UpgradeCombo does at purchase time.
            ComboUpgradeBtn.interactable = false;
            GameObject upgradeamount = ComboUpgradeBtn.transform.Find("UpgradeAmountText").gameObject;
            upgradeamount.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, upgradeamount.GetComponent<RectTransform>().anchoredPosition.y);
            upgradeamount.GetComponent<Text>().text = "Upgraded";
            ComboUpgradeBtn.transform.Find("CoinImage").gameObject.SetActive(false);
        }
        else
        {
            // Until bought, the price from "ComboUpgradePrice" goes into the first Text found
            // under the button.
            ComboUpgradeBtn.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("ComboUpgradePrice").ToString();
        }
        #endregion

        #region WitchSpeedCheck
        // The stored level is read back so that UpgradeWitchSpeed can price the next step from it.
        CurrentWitchSpeedUpgrade = PlayerPrefs.GetInt("CurrentWitchSpeedUpgrade");
        // For levels 1 to 5 the sliders show bought levels and the next level: at level 3 the main
        // slider is 2 and the inner slider is 3.
        if(CurrentWitchSpeedUpgrade <= 5)
        {
            WitchSpeedSlider.value = CurrentWitchSpeedUpgrade - 1;
            // Index 1 skips the Slider on this object itself, which GetComponentsInChildren lists
            // first, and picks the first nested Slider.
            WitchSpeedSlider.GetComponentsInChildren<Slider>()[1].value = WitchSpeedSlider.value + 1;

            // Shows the price of the next level from "WitchSpeed{n}UpgradePrice", for example
            // "WitchSpeed3UpgradePrice" at level 3.
            WitchSpeedUpgradeBtn.transform.Find("UpgradeAmountText").GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("WitchSpeed" + CurrentWitchSpeedUpgrade.ToString() + "UpgradePrice").ToString();
        }
        else
        {
            // Past level 5 both sliders are filled to maxValue and the button is put into the same
            // finished state used for combo.
            WitchSpeedSlider.value = WitchSpeedSlider.maxValue;
            WitchSpeedSlider.GetComponentsInChildren<Slider>()[1].value = WitchSpeedSlider.maxValue;
            WitchSpeedUpgradeBtn.interactable = false;
            GameObject upgradeamount = WitchSpeedUpgradeBtn.transform.Find("UpgradeAmountText").gameObject;
            upgradeamount.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, upgradeamount.GetComponent<RectTransform>().anchoredPosition.y);
            upgradeamount.GetComponent<Text>().text = "UPGRADED";
            WitchSpeedUpgradeBtn.transform.Find("CoinImage").gameObject.SetActive(false);
        }
        #endregion

        #region MagicBroomFeatureCheck
        // Each broom that is owned shows an enabled "Select" button, and each one that is not
        // shows its price from "Broom{n}UpgradePrice".
        if (PlayerPrefs.GetString("Broom1IsUnlocked").Equals("Yes"))
        {

            BroomBtnHandle(BrownBroomBtn, true, "Select");


        }
        else
        {
            BrownBroomBtn.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Broom1UpgradePrice").ToString();
        }

        if (PlayerPrefs.GetString("Broom2IsUnlocked").Equals("Yes"))
        {

            BroomBtnHandle(SilverBroomBtn, true, "Select");

        }
        else
        {
            SilverBroomBtn.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Broom2UpgradePrice").ToString();
        }

        if (PlayerPrefs.GetString("Broom3IsUnlocked").Equals("Yes"))
        {
            BroomBtnHandle(GoldBroomBtn, true, "Select");

        }
        else
        {
            GoldBroomBtn.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Broom3UpgradePrice").ToString();
        }


        // The saved "CurrentBroom" name then turns its button into a disabled "Selected" and shows
        // that broom on the character; if the name matches none of the three, BroomOnOff is not
        // called and the broom objects keep their scene state.
        if (PlayerPrefs.GetString("CurrentBroom").Equals("BrownBroom"))
        {
            BroomBtnHandle(BrownBroomBtn, false, "Selected");

            BroomOnOff(true, false, false);


        }

        if (PlayerPrefs.GetString("CurrentBroom").Equals("SilverBroom"))
        {
            BroomBtnHandle(SilverBroomBtn, false, "Selected");

            BroomOnOff(false, true, false);


        }

        if (PlayerPrefs.GetString("CurrentBroom").Equals("GoldBroom"))
        {
            BroomBtnHandle(GoldBroomBtn, false, "Selected");

            BroomOnOff(false, false, true);

        }




        #endregion

        #region WitchFireFeatureCheck
        WitchThunderFireBtn.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("WitchFire1UpgradePrice").ToString();


        // Fire types follow the broom pattern with the keys "WitchFire{n}IsUnlocked" and
        // "WitchFire{n}UpgradePrice", but no model is switched for them.
        if (PlayerPrefs.GetString("WitchFire1IsUnlocked").Equals("Yes"))
        {

            WitchFireBtnHandle(WitchSimpleFireBtn, true, "Select");


        }
        else
        {
            WitchSimpleFireBtn.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("WitchFire1UpgradePrice").ToString();
        }

        if (PlayerPrefs.GetString("WitchFire2IsUnlocked").Equals("Yes"))
        {

            WitchFireBtnHandle(WitchLaserFireBtn, true, "Select");

        }
        else
        {
            WitchLaserFireBtn.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("WitchFire2UpgradePrice").ToString();
        }

        if (PlayerPrefs.GetString("WitchFire3IsUnlocked").Equals("Yes"))
        {
            WitchFireBtnHandle(WitchThunderFireBtn, true, "Select");

        }
        else
        {
            WitchThunderFireBtn.GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("WitchFire3UpgradePrice").ToString();
        }


       


        // The saved "CurrentWitchFire" name marks one owned fire type as the disabled "Selected"
        // button.
        if (PlayerPrefs.GetString("CurrentWitchFire").Equals("SimpleFire"))
        {
            WitchFireBtnHandle(WitchSimpleFireBtn, false, "Selected");

           


        }

        if (PlayerPrefs.GetString("CurrentWitchFire").Equals("LaserFire"))
        {
            WitchFireBtnHandle(WitchLaserFireBtn, false, "Selected");

           


        }

        if (PlayerPrefs.GetString("CurrentWitchFire").Equals("ThunderFire"))
        {
            WitchFireBtnHandle(WitchThunderFireBtn, false, "Selected");

           

           
        }


        #endregion

        #endregion

        #region OthersCheck

        // Fills every coin label from the saved balance.
        UpdateTotalCoins();

        MusicSlider.value = PlayerPrefs.GetFloat("MusicVolume");
        SfxSlider.value = PlayerPrefs.GetFloat("SfxVolume");

        // The video-coin buttons stay hidden for as long as GameManager.IsMainRewardedAdShown is
        // true.
        if (GameManager.IsMainRewardedAdShown)
        {
            foreach (GameObject obj in AllEarnCoinsByVideoBtns)
            {
                obj.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject obj in AllEarnCoinsByVideoBtns)
            {
                obj.SetActive(true);
            }
        }

        // Coming back from the gameplay scene skips the tap screen and opens the upgrade panel;
        // the flag is cleared first so the next load shows the normal menu.
        if (GameManager.CameFromPlayZone)
        {
            GameManager.CameFromPlayZone = false;
            TapToPlayObj.SetActive(false);
            OnUpgradeClick();
        }

        AdsManager.Instance.ShowSmartBannerAtBottom();

        #endregion
    }

    #region MainUIFunc1

    /// <summary>
    /// Slider callbacks pass the raw slider value to SoundManager; saving the value is left to
    /// SoundManager, since Start reads it back from PlayerPrefs.
    /// </summary>
    public void SetMusicVol(float val)
    {
        SoundManager.Instance.MusicVolume(val);
    }
    public void SetSfxVol(float val)
    {
        SoundManager.Instance.SfxVolume(val);
    }

	/// <summary>
	/// The From string picks the panel to close; the checks are independent, an unknown string only
	/// plays the back sound, and the sound plays in every case.
	/// </summary>
	public void BackFrom(string From)
	{
        if (From.Equals("Stages"))
        {
            MainPanel.SetActive(true);
            StagesPanel.SetActive(false);
        }
        if (From.Equals("SettingsPanel"))
        {
            MainPanel.SetActive(true);
            SettingsPanel.SetActive(false);
        }
        if (From.Equals("StoryLine"))
        {
            StagesPanel.SetActive(true);
            // Each stage's story is a child of StoryLinePanel named by its stage number, for
            // example "3", so CurrentStage must still hold the stage that was opened.
            StoryLinePanel.transform.Find(CurrentStage.ToString()).gameObject.SetActive(false);
            StoryLinePanel.SetActive(false);
        }
        if (From.Equals("StagesLevels"))
        {
            StagesPanel.SetActive(true);
            // Level lists are children named "StageLevels (n)", for example "StageLevels (2)", and
            // they are closed the same way they were opened in OnStageSelected.
            StagesLevelsPanel.transform.Find("StageLevels (" + CurrentStage + ")").gameObject.SetActive(false);
            StagesLevelsPanel.SetActive(false);
        }
        if (From.Equals("IAPPanel"))
        {
            IAPPanel.SetActive(false);
            MainPanel.SetActive(true);
        }

        if (From.Equals("UpgradePanel"))
        {
            // Back from the top level of the upgrade panel returns to the main menu; back from a
            // cosmetic view returns to the upgrade buttons.
            if (UpgradesBtnsHolderObj.activeInHierarchy)
            {
                UpgradePanel.SetActive(false);
                MainPanel.SetActive(true);
                MainMenuHolder.SetActive(true);
            }
            else if (FeaturesUpgradeHolderObj.activeInHierarchy)
            {
                // All four category holders are switched off because any one of them could be the
                // open one.
                HatsUpgradeHolderObj.SetActive(false);
                ClothesUpgradeHolderObj.SetActive(false);
                StockingsUpgradeHolder.SetActive(false);
                ShoesUpgradeHolder.SetActive(false);
                FeaturesUpgradeHolderObj.SetActive(false);
                UpgradesBtnsHolderObj.SetActive(true);
                UpgradesInfoHolderObj.SetActive(true);
            }
        }

        SoundManager.Instance.PlaySfx("BackSfx");
    }

    /// <summary>
    /// First click on the menu: hides the tap screen and shows the menu holder.
    /// </summary>
    public void OnTapToPlayClick()
    {
        TapToPlayObj.SetActive(false);
        MainMenuHolder.SetActive(true);
        SoundManager.Instance.PlaySfx("ClickSfx");
    }


	/// <summary>
	/// Opens stage selection in place of the main panel.
	/// </summary>
	public void OnMainPlayClick()
	{
		MainPanel.SetActive(false);
		StagesPanel.SetActive(true);
        SoundManager.Instance.PlaySfx("ClickSfx");
    }

	public void OnSettingsClick()
	{
		MainPanel.SetActive(false);
		SettingsPanel.SetActive(true);
        SoundManager.Instance.PlaySfx("ClickSfx");
    }

	/// <summary>
	/// A locked stage only plays the refusal sound; an unlocked one stores its number both here
	/// (for back, story and level clicks) and in GameManager.CurrentStage, which is read elsewhere.
	/// </summary>
	public void OnStageSelected(int stagenumber)
	{
		if(PlayerPrefs.GetString("Stage" + stagenumber.ToString() + "IsUnlocked").Equals("Yes"))
		{

            CurrentStage = stagenumber;
            GameManager.CurrentStage = stagenumber;
            StagesPanel.SetActive(false);

            // The story is shown only when "Stage{n}ArtBoardShown" equals exactly "No"; a missing
            // key reads as an empty string and goes straight to the level list.
            if (PlayerPrefs.GetString("Stage" + stagenumber.ToString() + "ArtBoardShown").Equals("No"))
            {
                StoryLinePanel.SetActive(true);
                StoryLinePanel.transform.Find(CurrentStage.ToString()).gameObject.SetActive(true);
            }
            else
            {
                StagesLevelsPanel.SetActive(true);
                StagesLevelsPanel.transform.Find("StageLevels ("+CurrentStage+")").gameObject.SetActive(true);
                StoryLinePanel.transform.Find(CurrentStage.ToString()).gameObject.SetActive(false);
                StoryLinePanel.SetActive(false);
            }

            SoundManager.Instance.PlaySfx("ClickSfx");
        }
        else
        {
            SoundManager.Instance.PlaySfx("NotUpgradedSfx");
        }


    }
    /// <summary>
    /// Leaving the story opens the stage's level list and saves "ArtBoardShown" as "Yes", so later
    /// selections of that stage skip the story.
    /// </summary>
    public void OnStoryLineNextClick()
    {
        StagesLevelsPanel.SetActive(true);
        StagesLevelsPanel.transform.Find("StageLevels (" + CurrentStage + ")").gameObject.SetActive(true);
        StoryLinePanel.transform.Find(CurrentStage.ToString()).gameObject.SetActive(false);
        StoryLinePanel.SetActive(false);
        PlayerPrefs.SetString("Stage" + CurrentStage.ToString() + "ArtBoardShown", "Yes");
        SoundManager.Instance.PlaySfx("ClickSfx");
    }

	/// <summary>
	/// Also called from Start when returning from PlayZone, which is why it resets both top-level
	/// holders itself.
	/// </summary>
	public void OnUpgradeClick()
	{
		UpgradePanel.SetActive(true);
        UpgradesBtnsHolderObj.SetActive(true);
        UpgradesInfoHolderObj.SetActive(true);
        MainPanel.SetActive(false);
        SoundManager.Instance.PlaySfx("ClickSfx");
    }
	#endregion

	#region MainUIFunc2
    #region Magic Popup
	/// <summary>
	/// The three tab handlers differ only in which flag they pass to OnOffWandBroomFeature.
	/// </summary>
	public void OnMagicWandClick()
	{
        
		OnOffWandBroomFeature(true, false, false);
        SoundManager.Instance.PlaySfx("ClickSfx");
    }

	public void OnMagicBroomClick()
	{
        
		OnOffWandBroomFeature(false, true, false);
        SoundManager.Instance.PlaySfx("ClickSfx");
    }

	public void OnFeatureClick()
	{
        
		OnOffWandBroomFeature(false, false, true);
        SoundManager.Instance.PlaySfx("ClickSfx");
    }
    

	/// <summary>
	/// Callers pass exactly one true flag, so one tab's holder and marker are shown and that tab's
	/// button is disabled while the other two stay clickable.
	/// </summary>
	private void OnOffWandBroomFeature(bool IsWand, bool IsBroom, bool IsFeature)
	{
		MagicWandHolder.SetActive(IsWand);
		MagicBroomHolder.SetActive(IsBroom);
		FeatureHolder.SetActive(IsFeature);


		//check cant use the below button again and again

		MagicWandBtnObj.GetComponent<Button>().interactable = !IsWand;
		MagicBroomBtnObj.GetComponent<Button>().interactable = !IsBroom;
		FeaturesBtnObj.GetComponent<Button>().interactable = !IsFeature;

        MagicWandUpgraded.SetActive(IsWand);
        MagicBroomUpgraded.SetActive(IsBroom);
        CharacterUpgraded.SetActive(IsFeature);

		
	}
    #endregion


    #region Magic Features

    #region MagicWandFeature
    /// <summary>
    /// Each category click replaces the upgrade buttons with its own view inside
    /// FeaturesUpgradeHolderObj; BackFrom("UpgradePanel") reverses this.
    /// </summary>
    public void OnMagicHatClick()
    {
        UpgradesBtnsHolderObj.SetActive(false);
        UpgradesInfoHolderObj.SetActive(false);
        FeaturesUpgradeHolderObj.SetActive(true);

        HatsUpgradeHolderObj.SetActive(true);
        SoundManager.Instance.PlaySfx("ClickSfx");
    }

    public void OnClothesClick()
    {
        UpgradesBtnsHolderObj.SetActive(false);
        UpgradesInfoHolderObj.SetActive(false);
        FeaturesUpgradeHolderObj.SetActive(true);

        ClothesUpgradeHolderObj.SetActive(true);
        SoundManager.Instance.PlaySfx("ClickSfx");
    }
    public void OnStockingsClick()
    {
        UpgradesBtnsHolderObj.SetActive(false);
        UpgradesInfoHolderObj.SetActive(false);
        FeaturesUpgradeHolderObj.SetActive(true);

        StockingsUpgradeHolder.SetActive(true);
        SoundManager.Instance.PlaySfx("ClickSfx");
    }

    public void OnShoesClick()
    {
        UpgradesBtnsHolderObj.SetActive(false);
        UpgradesInfoHolderObj.SetActive(false);
        FeaturesUpgradeHolderObj.SetActive(true);

        ShoesUpgradeHolder.SetActive(true);
        SoundManager.Instance.PlaySfx("ClickSfx");
    }

    /// <summary>
    /// hatnumber is 1-based. An owned hat is worn at once; otherwise it is bought when the balance
    /// is at least the price (equal is enough) and then worn. In both cases the previously worn hat
    /// is first reset to an enabled white "SELECT" before SelectHatInternal marks the new one.
    /// Clicking the hat already worn cannot happen through the UI, because its button is disabled.
    /// </summary>
    public void SelectOrPurchaseHats(int hatnumber)
	{
		if(PlayerPrefs.GetString("Hat"+hatnumber.ToString() + "IsUnlocked").Equals("Yes"))
		{
			WitchHats[CurrentHatShowing - 1].SetActive(false);
			WitchHatBtns[CurrentHatShowing - 1].interactable = true;
			WitchHatBtns[CurrentHatShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
            WitchHatBtns[CurrentHatShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.white;
            CurrentHatShowing = hatnumber;

			SelectHatInternal();
            SoundManager.Instance.PlaySfx("ClickSfx");
        }
		else
		{
			if(PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("Hat" + hatnumber.ToString() + "Price"))
			{
				// Worked example: with 300 coins and "Hat5Price" at 120, the balance saved is 180
				// and "Hat5IsUnlocked" becomes "Yes" before the labels change.
				PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("Hat" + hatnumber.ToString() + "Price"));
				PlayerPrefs.SetString("Hat" + hatnumber.ToString() + "IsUnlocked", "Yes");

			    WitchHats[CurrentHatShowing - 1].SetActive(false);
		    	WitchHatBtns[CurrentHatShowing - 1].interactable = true;
		    	WitchHatBtns[CurrentHatShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
                WitchHatBtns[CurrentHatShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.white;
                CurrentHatShowing = hatnumber;

				SelectHatInternal();
				Debug.Log("Purchase And Select");
                SoundManager.Instance.PlaySfx("UpgradedSfx");
                // Refreshes the coin labels to the new balance.
                UpdateTotalCoins();
                
			}
			else
			{
				Debug.Log("Not Enough Coins");
                SoundManager.Instance.PlaySfx("NotUpgradedSfx");
            }
		}
	}
	/// <summary>
	/// Marks CurrentHatShowing as worn: shows its model, disables its button, shows a black
	/// "SELECTED", hides its price and saves it as "CurrentHat" so Start restores it next time.
	/// </summary>
	private void SelectHatInternal()
	{
		WitchHats[CurrentHatShowing - 1].SetActive(true);
	    WitchHatBtns[CurrentHatShowing - 1].interactable = false;

	    WitchHatBtns[CurrentHatShowing - 1].transform.Find("Select").gameObject.SetActive(true);
		WitchHatBtns[CurrentHatShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECTED";
        WitchHatBtns[CurrentHatShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.black;

        WitchHatBtns[CurrentHatShowing - 1].transform.Find("Price").gameObject.SetActive(false);
	    PlayerPrefs.SetInt("CurrentHat", CurrentHatShowing);
	}

	/// <summary>
	/// Same flow as hats, using the "Clothes" keys, WitchClothes and "CurrentClothes".
	/// </summary>
	public void SelectOrPurchaseClothes(int Clothesnumber)
	{
		if(PlayerPrefs.GetString("Clothes"+Clothesnumber.ToString() + "IsUnlocked").Equals("Yes"))
		{
			WitchClothes[CurrentClothesShowing - 1].SetActive(false);
			WitchClothesBtns[CurrentClothesShowing - 1].interactable = true;
			WitchClothesBtns[CurrentClothesShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
            WitchClothesBtns[CurrentClothesShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.white;
            CurrentClothesShowing = Clothesnumber;

			SelectClothesInternal();
            SoundManager.Instance.PlaySfx("ClickSfx");
        }
		else
		{
			if(PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("Clothes" + Clothesnumber.ToString() + "Price"))
			{
				PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("Clothes" + Clothesnumber.ToString() + "Price"));
				PlayerPrefs.SetString("Clothes" + Clothesnumber.ToString() + "IsUnlocked", "Yes");

			    WitchClothes[CurrentClothesShowing - 1].SetActive(false);
		    	WitchClothesBtns[CurrentClothesShowing - 1].interactable = true;
		    	WitchClothesBtns[CurrentClothesShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
                WitchClothesBtns[CurrentClothesShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.white;
                CurrentClothesShowing = Clothesnumber;

				SelectClothesInternal();
				Debug.Log("Purchase And Select");
                SoundManager.Instance.PlaySfx("UpgradedSfx");
                UpdateTotalCoins();
                
			}
			else
			{
				Debug.Log("Not Enough Coins");
                SoundManager.Instance.PlaySfx("NotUpgradedSfx");
            }
		}
	}
	/// <summary>
	/// Marks and saves the worn clothes exactly as SelectHatInternal does for hats.
	/// </summary>
	private void SelectClothesInternal()
	{
		WitchClothes[CurrentClothesShowing - 1].SetActive(true);
	    WitchClothesBtns[CurrentClothesShowing - 1].interactable = false;

	    WitchClothesBtns[CurrentClothesShowing - 1].transform.Find("Select").gameObject.SetActive(true);
		WitchClothesBtns[CurrentClothesShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECTED";
        WitchClothesBtns[CurrentClothesShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.black;

        WitchClothesBtns[CurrentClothesShowing - 1].transform.Find("Price").gameObject.SetActive(false);
	    PlayerPrefs.SetInt("CurrentClothes", CurrentClothesShowing);
	}

    /// <summary>
    /// Same flow as hats, using the "Stocking" keys and WitchStocking.
    /// </summary>
    public void SelectOrPurchaseStocking(int Stockingnumber)
    {
        if (PlayerPrefs.GetString("Stocking" + Stockingnumber.ToString() + "IsUnlocked").Equals("Yes"))
        {
            WitchStocking[CurrentStockingShowing - 1].SetActive(false);
            WitchStockingBtns[CurrentStockingShowing - 1].interactable = true;
            WitchStockingBtns[CurrentStockingShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
            WitchStockingBtns[CurrentStockingShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.white;
            CurrentStockingShowing = Stockingnumber;

            SelectStockingInternal();
            SoundManager.Instance.PlaySfx("ClickSfx");
        }
        else
        {
            if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("Stocking" + Stockingnumber.ToString() + "Price"))
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("Stocking" + Stockingnumber.ToString() + "Price"));
                PlayerPrefs.SetString("Stocking" + Stockingnumber.ToString() + "IsUnlocked", "Yes");

                WitchStocking[CurrentStockingShowing - 1].SetActive(false);
                WitchStockingBtns[CurrentStockingShowing - 1].interactable = true;
                WitchStockingBtns[CurrentStockingShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
                WitchStockingBtns[CurrentStockingShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.white;
                CurrentStockingShowing = Stockingnumber;

                SelectStockingInternal();
                Debug.Log("Purchase And Select");
                SoundManager.Instance.PlaySfx("UpgradedSfx");
                UpdateTotalCoins();
               
            }
            else
            {
                Debug.Log("Not Enough Coins");
                SoundManager.Instance.PlaySfx("NotUpgradedSfx");
            }
        }
    }
    /// <summary>
    /// Marks and saves the worn stocking as "CurrentStocking".
    /// </summary>
    private void SelectStockingInternal()
    {
        WitchStocking[CurrentStockingShowing - 1].SetActive(true);
        WitchStockingBtns[CurrentStockingShowing - 1].interactable = false;

        WitchStockingBtns[CurrentStockingShowing - 1].transform.Find("Select").gameObject.SetActive(true);
        WitchStockingBtns[CurrentStockingShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECTED";
        WitchStockingBtns[CurrentStockingShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.black;

        WitchStockingBtns[CurrentStockingShowing - 1].transform.Find("Price").gameObject.SetActive(false);
        PlayerPrefs.SetInt("CurrentStocking", CurrentStockingShowing);
    }

    /// <summary>
    /// Same flow as hats, using the "Shoe" keys and WitchShoes.
    /// </summary>
    public void SelectOrPurchaseShoe(int Shoenumber)
    {
        if (PlayerPrefs.GetString("Shoe" + Shoenumber.ToString() + "IsUnlocked").Equals("Yes"))
        {
            WitchShoes[CurrentShoeShowing - 1].SetActive(false);
            WitchShoeBtns[CurrentShoeShowing - 1].interactable = true;
            WitchShoeBtns[CurrentShoeShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
            WitchShoeBtns[CurrentShoeShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.white;
            CurrentShoeShowing = Shoenumber;

            SelectShoeInternal();
            SoundManager.Instance.PlaySfx("ClickSfx");
        }
        else
        {
            if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("Shoe" + Shoenumber.ToString() + "Price"))
            {
                PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("Shoe" + Shoenumber.ToString() + "Price"));
                PlayerPrefs.SetString("Shoe" + Shoenumber.ToString() + "IsUnlocked", "Yes");

                WitchShoes[CurrentShoeShowing - 1].SetActive(false);
                WitchShoeBtns[CurrentShoeShowing - 1].interactable = true;
                WitchShoeBtns[CurrentShoeShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECT";
                WitchShoeBtns[CurrentShoeShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.white;
                CurrentShoeShowing = Shoenumber;

                SelectShoeInternal();
                Debug.Log("Purchase And Select");
                SoundManager.Instance.PlaySfx("UpgradedSfx");
                UpdateTotalCoins();
               
            }
            else
            {
                Debug.Log("Not Enough Coins");
                SoundManager.Instance.PlaySfx("NotUpgradedSfx");
            }
        }
    }
    /// <summary>
    /// Marks and saves the worn shoes as "CurrentShoe".
    /// </summary>
    private void SelectShoeInternal()
    {
        WitchShoes[CurrentShoeShowing - 1].SetActive(true);
        WitchShoeBtns[CurrentShoeShowing - 1].interactable = false;

        WitchShoeBtns[CurrentShoeShowing - 1].transform.Find("Select").gameObject.SetActive(true);
        WitchShoeBtns[CurrentShoeShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().text = "SELECTED";
        WitchShoeBtns[CurrentShoeShowing - 1].transform.Find("Select").GetComponentInChildren<Text>().color = Color.black;

        WitchShoeBtns[CurrentShoeShowing - 1].transform.Find("Price").gameObject.SetActive(false);
        PlayerPrefs.SetInt("CurrentShoe", CurrentShoeShowing);
    }

    #region WitchFire
    /// <summary>
    /// A one-time purchase: on success the coins are deducted, the button is put into its finished
    /// state and "IsComboUpgraded" is saved so that Start keeps it that way. The coin labels are
    /// not refreshed here.
    /// </summary>
    public void UpgradeCombo()
    {
        if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("ComboUpgradePrice"))
        {
            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("ComboUpgradePrice"));

            ComboUpgradeBtn.interactable = false;
            GameObject upgradeamount = ComboUpgradeBtn.transform.Find("UpgradeAmountText").gameObject;
            upgradeamount.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, upgradeamount.GetComponent<RectTransform>().anchoredPosition.y);
            upgradeamount.GetComponent<Text>().text = "Upgraded";
            ComboUpgradeBtn.transform.Find("CoinImage").gameObject.SetActive(false);

            PlayerPrefs.SetString("IsComboUpgraded", "Yes");
            SoundManager.Instance.PlaySfx("UpgradedSfx");
        }
        else
        {
            SoundManager.Instance.PlaySfx("NotUpgradedSfx");
        }
    }
    #endregion

    #region WitchSpeed
    /// <summary>
    /// The price comes from the current level's key. A purchase also adds one to the separate
    /// "CurrentWitchSpeed" counter and then saves the next level: buying at level 2 saves 3, sets
    /// the sliders to 2 and 3, and shows "WitchSpeed3UpgradePrice"; buying at level 5 saves 6 and
    /// puts the button into its finished state.
    /// </summary>
    public void UpgradeWitchSpeed()
    {
        if(PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("WitchSpeed" + CurrentWitchSpeedUpgrade.ToString() + "UpgradePrice"))
        {
            // Looked up before the branch because both the finished state and the next-price state
            // write to this label.
            GameObject upgradeamount = WitchSpeedUpgradeBtn.transform.Find("UpgradeAmountText").gameObject;

            PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("WitchSpeed" + CurrentWitchSpeedUpgrade.ToString() + "UpgradePrice"));
            PlayerPrefs.SetInt("CurrentWitchSpeed", PlayerPrefs.GetInt("CurrentWitchSpeed") + 1);
            CurrentWitchSpeedUpgrade += 1;
            PlayerPrefs.SetInt("CurrentWitchSpeedUpgrade", CurrentWitchSpeedUpgrade);

            if (CurrentWitchSpeedUpgrade > 5)
            {
                WitchSpeedSlider.value = WitchSpeedSlider.maxValue;
                WitchSpeedSlider.GetComponentsInChildren<Slider>()[1].value = WitchSpeedSlider.maxValue;
                WitchSpeedUpgradeBtn.interactable = false;
                upgradeamount.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, upgradeamount.GetComponent<RectTransform>().anchoredPosition.y);
                upgradeamount.GetComponent<Text>().text = "UPGRADED";
                WitchSpeedUpgradeBtn.transform.Find("CoinImage").gameObject.SetActive(false);
            }
            else
            {
                WitchSpeedSlider.value = CurrentWitchSpeedUpgrade - 1;
                WitchSpeedSlider.GetComponentsInChildren<Slider>()[1].value = WitchSpeedSlider.value + 1;
                upgradeamount.GetComponent<Text>().text = PlayerPrefs.GetInt("WitchSpeed" + CurrentWitchSpeedUpgrade.ToString() + "UpgradePrice").ToString();
            }
            UpdateTotalCoins();
            SoundManager.Instance.PlaySfx("UpgradedSfx");
        }
        else
        {
            SoundManager.Instance.PlaySfx("NotUpgradedSfx");
        }
    }
    #endregion

    #region Magic Broom Features
    /// <summary>
    /// broomname must be "BrownBroom", "SilverBroom" or "GoldBroom", the same names saved in
    /// "CurrentBroom". An owned broom is selected; otherwise it is bought if coins allow. After a
    /// select or a successful purchase, the other owned brooms go back to an enabled "Select",
    /// while locked ones keep showing their price.
    /// </summary>
    public void BuyOrSelectBroom(string broomname)
    {

        if (broomname.Equals("BrownBroom"))
        {
            if (PlayerPrefs.GetString("Broom1IsUnlocked").Equals("Yes"))
            {
                BroomBtnHandle(BrownBroomBtn, false, "Selected");
                SoundManager.Instance.PlaySfx("ClickSfx");
                PlayerPrefs.SetString("CurrentBroom", "BrownBroom");

                if (PlayerPrefs.GetString("Broom2IsUnlocked").Equals("Yes"))
                {
                    BroomBtnHandle(SilverBroomBtn, true, "Select");
                }
                if (PlayerPrefs.GetString("Broom3IsUnlocked").Equals("Yes"))
                {
                    BroomBtnHandle(GoldBroomBtn, true, "Select");
                }

            }
            else
            {
                if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("Broom1UpgradePrice"))
                {
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("Broom1UpgradePrice"));
                    BroomBtnHandle(BrownBroomBtn, false, "Selected");
                    PlayerPrefs.SetString("Broom1IsUnlocked", "Yes");
                    UpdateTotalCoins();
                    SoundManager.Instance.PlaySfx("UpgradedSfx");
                    PlayerPrefs.SetString("CurrentBroom", "BrownBroom");
                    if (PlayerPrefs.GetString("Broom2IsUnlocked").Equals("Yes"))
                    {
                        BroomBtnHandle(SilverBroomBtn, true, "Select");
                    }
                    if (PlayerPrefs.GetString("Broom3IsUnlocked").Equals("Yes"))
                    {
                        BroomBtnHandle(GoldBroomBtn, true, "Select");
                    }

                }
                else
                {
                    SoundManager.Instance.PlaySfx("NotUpgradedSfx");
                }
            }
            BroomOnOff(true, false, false);
        }

        if (broomname.Equals("SilverBroom"))
        {
            if (PlayerPrefs.GetString("Broom2IsUnlocked").Equals("Yes"))
            {
                BroomBtnHandle(SilverBroomBtn, false, "Selected");
                SoundManager.Instance.PlaySfx("ClickSfx");
                PlayerPrefs.SetString("CurrentBroom", "SilverBroom");

                if (PlayerPrefs.GetString("Broom1IsUnlocked").Equals("Yes"))
                {
                    BroomBtnHandle(BrownBroomBtn, true, "Select");
                }
                if (PlayerPrefs.GetString("Broom3IsUnlocked").Equals("Yes"))
                {
                    BroomBtnHandle(GoldBroomBtn, true, "Select");
                }

            }
            else
            {

                if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("Broom2UpgradePrice"))
                {
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("Broom2UpgradePrice"));
                    BroomBtnHandle(SilverBroomBtn, false, "Selected");
                    PlayerPrefs.SetString("Broom2IsUnlocked", "Yes");
                    UpdateTotalCoins();
                    SoundManager.Instance.PlaySfx("UpgradedSfx");
                    PlayerPrefs.SetString("CurrentBroom", "SilverBroom");
                    if (PlayerPrefs.GetString("Broom1IsUnlocked").Equals("Yes"))
                    {
                        BroomBtnHandle(BrownBroomBtn, true, "Select");
                    }
                    if (PlayerPrefs.GetString("Broom3IsUnlocked").Equals("Yes"))
                    {
                        BroomBtnHandle(GoldBroomBtn, true, "Select");
                    }

                }
                else
                {
                    SoundManager.Instance.PlaySfx("NotUpgradedSfx");
                }
            }
            BroomOnOff(false, true, false);
        }

        if (broomname.Equals("GoldBroom"))
        {
            if (PlayerPrefs.GetString("Broom3IsUnlocked").Equals("Yes"))
            {
                BroomBtnHandle(GoldBroomBtn, false, "Selected");
                SoundManager.Instance.PlaySfx("ClickSfx");
                PlayerPrefs.SetString("CurrentBroom", "GoldBroom");

                if (PlayerPrefs.GetString("Broom1IsUnlocked").Equals("Yes"))
                {
                    BroomBtnHandle(BrownBroomBtn, true, "Select");
                }
                if (PlayerPrefs.GetString("Broom2IsUnlocked").Equals("Yes"))
                {
                    BroomBtnHandle(SilverBroomBtn, true, "Select");
                }

            }
            else
            {

                if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("Broom3UpgradePrice"))
                {
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("Broom3UpgradePrice"));
                    BroomBtnHandle(GoldBroomBtn, false, "Selected");
                    PlayerPrefs.SetString("Broom3IsUnlocked", "Yes");
                    UpdateTotalCoins();
                    SoundManager.Instance.PlaySfx("UpgradedSfx");
                    PlayerPrefs.SetString("CurrentBroom", "GoldBroom");

                    if (PlayerPrefs.GetString("Broom1IsUnlocked").Equals("Yes"))
                    {
                        BroomBtnHandle(BrownBroomBtn, true, "Select");
                    }
                    if (PlayerPrefs.GetString("Broom2IsUnlocked").Equals("Yes"))
                    {
                        BroomBtnHandle(SilverBroomBtn, true, "Select");
                    }

                }
                else
                {
                    SoundManager.Instance.PlaySfx("NotUpgradedSfx");
                }
            }
            BroomOnOff(false, false, true);
        }

    }


    /// <summary>
    /// Gives a broom button its owned look: the given interactable state, UnlockedSprite, the
    /// message text moved to x 0, and the coin icon hidden. Nothing here restores the price look.
    /// </summary>
    private void BroomBtnHandle(Button btn, bool interactable, string msg)
    {
        btn.interactable = interactable;
        btn.image.sprite = UnlockedSprite;
        GameObject upgradeamount = btn.transform.Find("UpgradeAmountText").gameObject;
        upgradeamount.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, upgradeamount.GetComponent<RectTransform>().anchoredPosition.y);
        upgradeamount.GetComponent<Text>().text = msg;
        btn.transform.Find("CoinImage").gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows exactly the brooms whose flags are true, together with their matching parts on the
    /// character.
    /// </summary>
    private void BroomOnOff(bool isbrown, bool issilver, bool isgolden)
    {
        BrownBroom.SetActive(isbrown);
        BrownBroomWitchPart.SetActive(isbrown);

        SilverBroom.SetActive(issilver);
        SilverBroomWitchPart.SetActive(issilver);

        GoldBroom.SetActive(isgolden);
        GoldBroomWitchPart.SetActive(isgolden);
    }

    #endregion

    #region Witch Fire Features

    /// <summary>
    /// WitchFirename must be "SimpleFire", "LaserFire" or "ThunderFire", the values saved in
    /// "CurrentWitchFire". The select and purchase flow is the same as for brooms, except that no
    /// model is switched.
    /// </summary>
    public void BuyOrSelectWitchFire(string WitchFirename)
    {
        
        if (WitchFirename.Equals("SimpleFire"))
        {
            if (PlayerPrefs.GetString("WitchFire1IsUnlocked").Equals("Yes"))
            {
                WitchFireBtnHandle(WitchSimpleFireBtn, false, "Selected");
                SoundManager.Instance.PlaySfx("ClickSfx");
                PlayerPrefs.SetString("CurrentWitchFire", "SimpleFire");

                if (PlayerPrefs.GetString("WitchFire2IsUnlocked").Equals("Yes"))
                {
                    WitchFireBtnHandle(WitchLaserFireBtn, true, "Select");
                }
                if (PlayerPrefs.GetString("WitchFire3IsUnlocked").Equals("Yes"))
                {
                    WitchFireBtnHandle(WitchThunderFireBtn, true, "Select");
                }

            }
            else
            {
                if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("WitchFire1UpgradePrice"))
                {
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("WitchFire1UpgradePrice"));
                    WitchFireBtnHandle(WitchSimpleFireBtn, false, "Selected");
                    PlayerPrefs.SetString("WitchFire1IsUnlocked", "Yes");
                    UpdateTotalCoins();
                    SoundManager.Instance.PlaySfx("UpgradedSfx");
                    PlayerPrefs.SetString("CurrentWitchFire", "SimpleFire");
                    if (PlayerPrefs.GetString("WitchFire2IsUnlocked").Equals("Yes"))
                    {
                        WitchFireBtnHandle(WitchLaserFireBtn, true, "Select");
                    }
                    if (PlayerPrefs.GetString("WitchFire3IsUnlocked").Equals("Yes"))
                    {
                        WitchFireBtnHandle(WitchThunderFireBtn, true, "Select");
                    }

                }
                else
                {
                    SoundManager.Instance.PlaySfx("NotUpgradedSfx");
                }
            }
        }

        if (WitchFirename.Equals("LaserFire"))
        {
            if (PlayerPrefs.GetString("WitchFire2IsUnlocked").Equals("Yes"))
            {
                WitchFireBtnHandle(WitchLaserFireBtn, false, "Selected");
                SoundManager.Instance.PlaySfx("ClickSfx");
                PlayerPrefs.SetString("CurrentWitchFire", "LaserFire");

                if (PlayerPrefs.GetString("WitchFire1IsUnlocked").Equals("Yes"))
                {
                    WitchFireBtnHandle(WitchSimpleFireBtn, true, "Select");
                }
                if (PlayerPrefs.GetString("WitchFire3IsUnlocked").Equals("Yes"))
                {
                    WitchFireBtnHandle(WitchThunderFireBtn, true, "Select");
                }

            }
            else
            {

                if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("WitchFire2UpgradePrice"))
                {
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("WitchFire2UpgradePrice"));
                    WitchFireBtnHandle(WitchLaserFireBtn, false, "Selected");
                    PlayerPrefs.SetString("WitchFire2IsUnlocked", "Yes");
                    UpdateTotalCoins();
                    SoundManager.Instance.PlaySfx("UpgradedSfx");
                    PlayerPrefs.SetString("CurrentWitchFire", "LaserFire");
                    if (PlayerPrefs.GetString("WitchFire1IsUnlocked").Equals("Yes"))
                    {
                        WitchFireBtnHandle(WitchSimpleFireBtn, true, "Select");
                    }
                    if (PlayerPrefs.GetString("WitchFire3IsUnlocked").Equals("Yes"))
                    {
                        WitchFireBtnHandle(WitchThunderFireBtn, true, "Select");
                    }

                }
                else
                {
                    SoundManager.Instance.PlaySfx("NotUpgradedSfx");
                }
            }
        }

        if (WitchFirename.Equals("ThunderFire"))
        {
            if (PlayerPrefs.GetString("WitchFire3IsUnlocked").Equals("Yes"))
            {
                WitchFireBtnHandle(WitchThunderFireBtn, false, "Selected");
                SoundManager.Instance.PlaySfx("ClickSfx");
                PlayerPrefs.SetString("CurrentWitchFire", "ThunderFire");

                if (PlayerPrefs.GetString("WitchFire1IsUnlocked").Equals("Yes"))
                {
                    WitchFireBtnHandle(WitchSimpleFireBtn, true, "Select");
                }
                if (PlayerPrefs.GetString("WitchFire2IsUnlocked").Equals("Yes"))
                {
                    WitchFireBtnHandle(WitchLaserFireBtn, true, "Select");
                }

            }
            else
            {

                if (PlayerPrefs.GetInt("TotalCoins") >= PlayerPrefs.GetInt("WitchFire3UpgradePrice"))
                {
                    PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - PlayerPrefs.GetInt("WitchFire3UpgradePrice"));
                    WitchFireBtnHandle(WitchThunderFireBtn, false, "Selected");
                    PlayerPrefs.SetString("WitchFire3IsUnlocked", "Yes");
                    UpdateTotalCoins();
                    SoundManager.Instance.PlaySfx("UpgradedSfx");
                    PlayerPrefs.SetString("CurrentWitchFire", "ThunderFire");

                    if (PlayerPrefs.GetString("WitchFire1IsUnlocked").Equals("Yes"))
                    {
                        WitchFireBtnHandle(WitchSimpleFireBtn, true, "Select");
                    }
                    if (PlayerPrefs.GetString("WitchFire2IsUnlocked").Equals("Yes"))
                    {
                        WitchFireBtnHandle(WitchLaserFireBtn, true, "Select");
                    }

                }
                else
                {
                    SoundManager.Instance.PlaySfx("NotUpgradedSfx");
                }
            }
        }

    }

    /// <summary>
    /// Applies the same owned look to a fire button as BroomBtnHandle does to a broom button.
    /// </summary>
    private void WitchFireBtnHandle(Button btn, bool interactable, string msg)
    {
        btn.interactable = interactable;
        btn.image.sprite = UnlockedSprite;
        GameObject upgradeamount = btn.transform.Find("UpgradeAmountText").gameObject;
        upgradeamount.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, upgradeamount.GetComponent<RectTransform>().anchoredPosition.y);
        upgradeamount.GetComponent<Text>().text = msg;
        btn.transform.Find("CoinImage").gameObject.SetActive(false);
    }
    #endregion


    /// <summary>
    /// Reads "TotalCoins" again for each label, so every label shows the latest saved value.
    /// </summary>
    public void UpdateTotalCoins()
    {
        foreach (Text coinstext in TotalCoinsText)
        {
            coinstext.text = PlayerPrefs.GetInt("TotalCoins").ToString();
        }
    }
    #endregion
    #endregion
	#endregion

	#region MainUIFunc3
	

	/// <summary>
	/// The unlock key combines the current stage with the level, for example
	/// "Stage2Level4IsUnlocked"; only an unlocked level records GameManager.CurrentStageLevel and
	/// starts loading.
	/// </summary>
	public void OnStageLevelSelected(int levelnumber)
	{
        if (PlayerPrefs.GetString("Stage" + CurrentStage.ToString() + "Level" + levelnumber.ToString() + "IsUnlocked").Equals("Yes"))
        {
            LoadingPanel.SetActive(true);
            GameManager.CurrentStageLevel = levelnumber;

            SoundManager.Instance.PlaySfx("ClickSfx");
            // Started by name, so the string must match the coroutine's method name.
            StartCoroutine("LoadLevelCo");
        }
        else
        {
            SoundManager.Instance.PlaySfx("NotUpgradedSfx");
        }
    }

    /// <summary>
    /// Realtime waits keep the roughly 1.5 second loading sequence running even when the time scale
    /// is 0; the banner is hidden both at the start and again just before the scene change.
    /// </summary>
    IEnumerator LoadLevelCo()
    {
        AdsManager.Instance.HideBanner();

        yield return new WaitForSecondsRealtime(0.5f);

        LoadingText.text = "Loading .";

        yield return new WaitForSecondsRealtime(0.5f);

        LoadingText.text = "Loading . .";

        yield return new WaitForSecondsRealtime(0.5f);

        AdsManager.Instance.HideBanner();

        LoadingText.text = "Loading . . .";

        SceneManager.LoadScene("PlayZone");

    }

    /// <summary>
    /// Passes the click on to RateUsAndMoreGames.
    /// </summary>
    public void RateUs()
    {
        RateUsAndMoreGames.Instance.OpenRateUs();
    }

    /// <summary>
    /// Unity also calls a method with this name when the application quits; being public, it can
    /// serve as a quit button callback as well.
    /// </summary>
    public void OnApplicationQuit()
    {
        Application.Quit();
    }
    #endregion
    #region Rewarded Ads

    /// <summary>
    /// Only asks AdsManager to show the video; coins are added only in EarnCoinsByVideoResultFunc,
    /// and only when it receives "Success".
    /// </summary>
    public void EarnCoinsByWatchingVideo()
    {
        AdsManager.Instance.ShowRewardedVideoAd();
    }

    /// <summary>
    /// Only the exact string "Success" pays out: the video buttons are hidden and
    /// RewardedVideoCoins is added to the saved balance. Any other result shows the buttons again
    /// and reports that no coins were given.
    /// </summary>
    public void EarnCoinsByVideoResultFunc(string result)
    {
        if (result.Equals("Success"))
        {
            foreach (GameObject obj in AllEarnCoinsByVideoBtns)
            {
                obj.SetActive(false);
            }
            
            // Starts the coroutine by name with one string argument, which becomes its result
            // parameter.
            StartCoroutine("EarnCoinsByVideoResult", RewardedVideoCoins.ToString() + " Coins Rewarded");

            PlayerPrefs.SetInt("TotalCoins", (PlayerPrefs.GetInt("TotalCoins") + RewardedVideoCoins));

            UpdateTotalCoins();

        }
        else
        {
            foreach (GameObject obj in AllEarnCoinsByVideoBtns)
            {
                obj.SetActive(true);
            }
            StartCoroutine("EarnCoinsByVideoResult", "Video Not Available. Coins Not Rewarded");
        }
    }

    /// <summary>
    /// Shows the message for two real-time seconds, then hides the panel and clears the text.
    /// </summary>
    IEnumerator EarnCoinsByVideoResult(string result)
    {
        CoinsCollectedStatusText.text = result;
        
        CoinsCollectedStatusPanel.SetActive(true);

        yield return new WaitForSecondsRealtime(2);

        CoinsCollectedStatusPanel.SetActive(false);

        CoinsCollectedStatusText.text = string.Empty;
    }
    #endregion

    #region IAP

    /// <summary>
    /// Opens the store in place of the main panel; BackFrom("IAPPanel") reverses it. Unlike the
    /// other panel openers, it plays no sound.
    /// </summary>
    public void OnStoreClick()
    {
        IAPPanel.SetActive(true);
        MainPanel.SetActive(false);
    }

    /// <summary>
    /// Maps values 1 to 6 to the matching IAPPurchaserManager call; any other value does nothing.
    /// </summary>
    public void PurchaseCashWithIAP(int dollar)
    {
        if(dollar == 1)
        {
            IAPPurchaserManager.Instance.BuyCash1Dollar();
        }
        else if(dollar == 2)
        {
            IAPPurchaserManager.Instance.BuyCash2Dollar();
        }
        else if(dollar == 3)
        {
            IAPPurchaserManager.Instance.BuyCash3Dollar();
        }
        else if(dollar == 4)
        {
            IAPPurchaserManager.Instance.BuyCash4Dollar();
        }
        else if (dollar == 5)
        {
            IAPPurchaserManager.Instance.BuyCash5Dollar();
        }
        else if(dollar == 6)
        {
            IAPPurchaserManager.Instance.BuyCash6Dollar();
        }

    }

    /// <summary>
    /// The caller must start this with StartCoroutine; calling it directly only creates the
    /// iterator and runs none of its body. The panel shows for two real-time seconds.
    /// </summary>
    public IEnumerator PurchasedOrNot(string text)
    {
        PurchaseOrNotText.text = text;
        

        PurchaseOrNotPanel.SetActive(true);

        yield return new WaitForSecondsRealtime(2);
        PurchaseOrNotPanel.SetActive(false);
    }

    /// <summary>
    /// Counts calls, and the tenth call replaces the saved balance with 500000 instead of adding to
    /// it. Later calls push the count past 10, so this happens once per loaded scene.
    /// </summary>
    public void FakeCoins()
    {
        fakecoinscount += 1;

        if(fakecoinscount == 10)
        {
            PlayerPrefs.SetInt("TotalCoins", 500000);
            UpdateTotalCoins();
        }
        
    }
    #endregion





}
