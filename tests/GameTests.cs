/*
 * Drives the game's scripts through the engine stub and calls into managers found in the running
 * scene. Each test starts from a constructor that clears saved preferences and static game state.
 * Scene loads are only queued and take effect inside Run, which steps frames, so most assertions
 * follow a Run call. Results are read from PlayerPrefs, static fields, component properties and
 * the text that Render prints for active objects.
 */
using PlaneChellange;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static UnityEngine.EngineHost;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs before each one. It is needed
    /// because coins, preferences and the started flag are static and would leak between tests. For
    /// the same reason, the tests run one at a time.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        (PlayerData.Coins, PlayerData.CoinUnit, GameVariables.gameHasStarted) = (0, 0, false);
        Application.platform = RuntimePlatform.LinuxPlayer;
        GameScenes.Start();
    }

    /// <summary>
    /// In the stub this looks only at components on active objects, so a destroyed or deactivated
    /// manager gives null.
    /// </summary>
    static T Get<T>() where T : Object => Object.FindObjectOfType<T>();

    /// <summary>
    /// LoadScene only queues index 1. The frames stepped by Run apply that load and run Start and
    /// Update before UIManager.Instance is read.
    /// </summary>
    static UIManager LoadGame()
    {
        SceneManager.LoadScene(1);
        Run(0.1f);
        return UIManager.Instance;
    }

    [Fact]
    public void MergeDialogShowsAmountAndTakesTouch()
    {
        Get<GameManager>().OfferMergeReward(1500, 1);
        // Unit 1 counts thousands, so 1500 at unit 1 is 1,500,000, shown as 1.5M.
        Assert.Contains("_LabelCoins: Text \"+1.5M\"", Render());
        Assert.Contains("Get x3", Render());
        Assert.Contains("interactable=False", Render());
    }

    [Fact]
    public void BackKeyClosesDialogWithNormalReward()
    {
        Get<GameManager>().OfferMergeReward(1500, 1);
        PressKey(KeyCode.Escape);
        Run(0.1f);
        // Closing stores 1500 at unit 1 as 1.5 at unit 2, so 2 is the unit saved.
        Assert.Equal(2, PlayerPrefs.GetInt("CoinUnit"));
        Assert.Contains("UIGameManager/_LabelCoins: Text \"1.5M\"", Render());
        Assert.DoesNotContain("interactable=False", Render());
    }

    [Fact]
    public void TripleRewardLandsWithCoinsAndClosingAddsNoMore()
    {
        Get<GameManager>().OfferMergeReward(100, 0);
        Get<MergeRewardManager>().UpdateValueReward(300, 0);
        // Coins are still 0 right after the triple reward is chosen and arrive during the next
        // second. The label then shows 300 rather than 400, so the offered 100 is not added on
        // close.
        Assert.Equal(0, PlayerData.Coins);
        Run(1f);
        Get<MergeRewardManager>().DisableHud();
        Assert.Contains("UIGameManager/_LabelCoins: Text \"300\"", Render());
    }

    [Fact]
    public void TripleRewardWithoutEffectsIsAddedAtOnce()
    {
        // Destroy is immediate in the stub, so the next lookups already run without the effects
        // manager.
        Object.Destroy(Get<GameActionManager>().gameObject);
        Get<MergeRewardManager>().UpdateValueReward(2, 1);
        // 2 at unit 1 is 2,000 and stays at unit 1, added without waiting for a frame.
        Assert.Equal(1, PlayerData.CoinUnit);
    }

    [Fact]
    public void MessagePopsUpThenCloses()
    {
        Get<MissionReward>().ShowMessage("Hi");
        Run(0.1f);
        // The scale is read directly here because the popup is still growing.
        Assert.True(GameObject.Find("_TransformBonusHud").transform.localScale.x > 1f);
        Run(0.2f);
        Assert.Contains("_MessageText: Text \"Hi\"", Render());
        Run(2f);
        Assert.DoesNotContain("Hi", Render());
    }

    [Fact]
    public void MessageIsDroppedWithoutMessageManager()
    {
        Object.Destroy(Get<MessageManager>().gameObject);
        // The test passes as long as no exception is thrown.
        Get<MissionReward>().ShowMessage("Hi");
    }

    [Fact]
    public void LoadingManagerShowsMessageAndEndsOnceSceneIsActive()
    {
        Get<MissionReward>().ExecuteLoading("1_GameScene", "Flying");
        Assert.Contains("Text \"Flying\"", Render());
        string log = "";
        Run(0.1f);
        // The end callback logs the active scene name, so "start Scene-Dev" shows that it runs
        // only after the queued load has been applied on a later frame.
        UIManager.Instance.ExecuteLoading("Scene-Dev", () => log += "start ", () => log += SceneManager.GetActiveScene().name);
        Run(0.1f);
        Assert.Equal("start Scene-Dev", log);
    }

    [Fact]
    public void WithoutLoadingManagerSceneLoadsPlainly()
    {
        Object.Destroy(Get<LoadingManager>().gameObject);
        string log = "";
        // With no loading manager the call returns null and the callback runs at once, while
        // Scene-Dev is still active. The load of 1_GameScene lands only after Run.
        Assert.Null(Get<MissionReward>().ExecuteLoading(SceneEnums.SceneID.GameScene, () => log = SceneManager.GetActiveScene().name));
        Run(0.1f);
        Assert.Equal(("Scene-Dev", "1_GameScene"), (log, SceneManager.GetActiveScene().name));
    }

    [Fact]
    public void MissionRewardShowsIconAndValueAndHides()
    {
        MissionReward reward = Get<MissionReward>();
        reward.SetIcon(new Sprite { name = "Gem" });
        reward.SetValue("x5");
        Assert.Contains("sprite=Gem", Render());
        reward.Disable();
        Assert.DoesNotContain("x5", Render());
    }

    [Theory]
    [InlineData(RuntimePlatform.LinuxPlayer, true, "https:")]
    [InlineData(RuntimePlatform.Android, false, "market:")]
    public void PlaneUiStartsFromSavedVolumesAndPlatform(RuntimePlatform platform, bool adDisabled, string rateAddress)
    {
        Application.platform = platform;
        PlayerPrefs.SetInt("musicVol", 6);
        UIManager ui = LoadGame();
        // The saved level divided by 20 gives the source volume: 6 gives 0.3 for music, and sound
        // effects with no saved level start at 4, giving 0.2.
        Assert.Equal((4f, 4, 0.2f, 0.3f), (ui.sFxVolumeSlider.value, GameVariables.soundEffectsVolume, ui.sfxSourceSix.volume, ui.musicSourceTwo.volume));
        // On Android the bootstrapper stays enabled and rating opens a market: link; on Linux the
        // bootstrapper is disabled and an https: address opens.
        Assert.Equal(adDisabled, ui.bStrapper.disableBootstrapper);
        ui.RateAppInGooglePlay();
        Assert.StartsWith(rateAddress, LastOpenedURL);
    }

    [Fact]
    public void SlowUpdateRefreshesHud()
    {
        GameVariables.playerHighestGemScore = 10;
        LoadGame();
        (GameVariables.playerGemScore, GameVariables.numOfRoundsPlayed) = (3, 7);
        Run(0.5f);
        // The expected x13 equals the stored 10 plus the 3 gems set after loading.
        Assert.Contains("\"x13\"", Render());
        Assert.Contains("Rounds Played: 7", Render());
    }

    [Fact]
    public void SettingsApplyMovedSlidersAndSaveOnBack()
    {
        UIManager ui = LoadGame();
        ui.OnSettingsPanelButtonPress();
        ui.sFxVolumeSlider.value = 10;
        Run(1f);
        // Slider level 10 gives 10 / 20 = 0.5 on the source; the level reaches PlayerPrefs only
        // after the back button.
        Assert.Equal((1f, 0.5f), (ui.settingsCanvasGroup.alpha, ui.sfxSourceOne.volume));
        ui.OnSettingsPanelBackButtonPress();
        Run(1f);
        Assert.Equal((0f, 10), (ui.settingsCanvasGroup.alpha, PlayerPrefs.GetInt("sFxVol")));
    }

    [Theory]
    [InlineData(0, 4f)]
    [InlineData(1, 1f)]
    public void StartLevelShowsTutorialOnlyTheFirstTime(int showedTut, float seconds)
    {
        PlayerPrefs.SetInt("showedTut", showedTut);
        UIManager ui = LoadGame();
        ui.playTMButton.onClick.Invoke();
        // showedTut reads 1 as soon as play is pressed, whether or not the tutorial was shown.
        Assert.Equal((showedTut == 0, 1), (Render().Contains("TutorialCanvas"), PlayerPrefs.GetInt("showedTut")));
        Run(seconds);
        // With the tutorial, 4 seconds are stepped before the game counts as started; without it,
        // 1 second is enough.
        Assert.Equal((false, true, 0f), (Render().Contains("TutorialCanvas"), GameVariables.gameHasStarted, ui.titleMenuCanvasGroup.alpha));
    }

    [Fact]
    public void RestartFadesAndReloadsLevel()
    {
        UIManager ui = LoadGame();
        GameVariables.gameHasStarted = true;
        ui.restartLevelGOPButton.onClick.Invoke();
        Run(0.3f);
        // After 0.3 seconds the game is stopped but the old UI still exists; after 1.5 seconds in
        // all, the reload has replaced it with a new instance.
        Assert.Equal((false, true), (GameVariables.gameHasStarted, (bool)ui));
        Run(1.2f);
        Assert.Equal((false, true), ((bool)ui, (bool)UIManager.Instance));
    }

    [Fact]
    public void PlayerSelectLoadsSceneTwoWhereCanvasTakesNoClicks()
    {
        UIManager ui = LoadGame();
        ui.PlayerSelectScreen();
        Run(1.5f);
        // Scene 2 becomes active while the old UI survives, so this load did not destroy the scene
        // 1 objects.
        Assert.Equal((2, 1f), (SceneManager.GetActiveScene().buildIndex, ui.gamePanelCanvasGroup.alpha));
        Assert.Contains("Canvas: CanvasGroup alpha=1 interactable=False", Render());
        // Making scene 1 active again lets its canvas take clicks within the next half second.
        SceneManager.SetActiveScene(SceneManager.GetSceneByBuildIndex(1));
        Run(0.5f);
        Assert.Contains("Canvas: CanvasGroup alpha=1 interactable=True", Render());
    }

    [Fact]
    public void SoundsPlayOnTheirSources()
    {
        UIManager ui = LoadGame();
        ui.PlayButtonClickedSound();
        ui.PlayCoinSound();
        ui.PlayExplosionSound();
        Assert.Equal((1, 1, 1), (ui.sfxSourceThree.PlayCount, ui.sfxSourceFour.PlayCount, ui.sfxSourceOne.PlayCount));
    }

    [Fact]
    public void PanelsFadeWithTheirDelays()
    {
        UIManager ui = LoadGame();
        ui.FadeGameOverPanel();
        ui.FadeBackButtonPanel();
        Run(0.4f);
        // At 0.4 seconds the game-over panel is still hidden, at 1.2 both panels are shown, and by
        // 3.4 the back-button panel has faded out again.
        Assert.Equal(0f, ui.gameOverCanvasGroup.alpha);
        Run(0.8f);
        Assert.Equal((1f, 1f), (ui.gameOverCanvasGroup.alpha, ui.doubleBackButtonCanvasGroup.alpha));
        Run(2.2f);
        Assert.Equal(0f, ui.doubleBackButtonCanvasGroup.alpha);
    }

    [Fact]
    public void GetCoinsDropsGameSceneAndFaderThenLoadsMergeScene()
    {
        UIManager ui = LoadGame();
        ScreenFaderSingleton.Instance.GetScene();
        ui.GetCoins();
        // Both checks hold without stepping a frame, because destruction is immediate in the stub.
        Assert.Equal((null, false), (GameObject.Find("FaderCanvas(DontDestroyOnLoad)"), (bool)ui));
        Run(0.1f);
        Assert.True(Get<MergeRewardManager>());
    }

    [Fact]
    public void AmountsNormaliseAddAndFormat()
    {
        (double value, int unit) = (0.5, 2);
        Helper.FixUnit(ref value, ref unit);
        // A value below 1 moves down one unit: 0.5 at unit 2 becomes 500 at unit 1.
        Assert.Equal((500, 1), (value, unit));
        Helper.AddValue(ref value, ref unit, 1500000, 0);
        // 1,500,000 at unit 0 is 1500 at unit 1; 500 + 1500 = 2000, which moves up to 2 at unit 2.
        Assert.Equal((2, 2), (value, unit));
        (value, unit) = (0.5, 0);
        Helper.FixUnit(ref value, ref unit);
        // At unit 0 there is no lower unit, so 0.5 stays as it is.
        Assert.Equal((0.5, 0), (value, unit));
        ApplicationManager app = Get<ApplicationManager>();
        // The expected text shows 1.234 cut to 1.23 with the flag set and 1.5 cut to 1 without it,
        // each followed by its unit's suffix.
        Assert.Equal("1.23 1K 2bb", string.Join(" ", app.AppendFromUnit(1.234, 0, true), app.AppendFromUnit(1.5, 1, false), app.AppendFromUnit(2, 32, true)));
    }
}
