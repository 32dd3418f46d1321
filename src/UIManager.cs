/*
 * Drives the game's menu and in-game UI: Start wires the play and restart buttons, loads saved
 * volume levels from PlayerPrefs into the sliders and audio sources, and starts a repeating
 * SlowUpdate that refreshes the score texts from GameVariables and enables or disables the whole
 * UI depending on the active scene. Each panel is shown or hidden by a toggle method that flips
 * its opacity flag, sets input blocking on its CanvasGroup, and starts a coroutine that moves the
 * group's alpha over time. Volume flows from slider to GameVariables to AudioSource volumes, and
 * is written back to PlayerPrefs only when the settings panel's back button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using PlaneChellange;

public class UIManager : MonoBehaviour
{
    [Header ("               check this box **see line 160 for Disabled Buttons**")]
    [Header("           If You Created Social Methods/Set OnClick Events")]
    public bool socialIntegrationsAreReady;

    /// <summary>
    /// Assigned in Start rather than Awake, so it refers to this object only once Start has run.
    /// </summary>
    public static UIManager Instance;

    [Header("           How Often should SlowUpdate get called?")]
    public float SlowUpdateInterval;

    [Space(16)]
    [Header("           These are the GamePanel's Text Fields")]
    public Text gemText;
    public Text playerDistanceText;

    [Space(16)]
    [Header("           TitleMenu Dynamic Text (I.e. Total Rounds Played)")]
    public Text titleMenuHighestScoreText;
    public Text titleMenuRoundsPlayedText;

    [Space(16)]
    [Header("           TitleMenu Buttons (I.e. Settings, Play, Etc..)")]
    public Button shopTMButton;
    public Button settingsTMButton;
    public Button leaderboardTMButton;
    public Button achievementsTMButton;
    public Button rateAppTitleTMButton;
    public Button playTMButton;

    [Space(16)]
    [Header("           GameOver Buttons And Text(I.e. Restart Level)")]
    public Button restartLevelGOPButton;
    public Button rateAppGOPButton;
    public Button leaderboardGOPButton;
    public Button achievementsGOPButton;
    public Text roundScoreGOP;
    public Text highestScoreGOP;

    [Space(16)]
    [Header("           These are the Settings Panel's Buttons and Sliders")]
    public Slider sFxVolumeSlider;
    public Slider musicVolumeSlider;
    public Button settingsPanelBackButton;

    [Space(16)]
    [Header("           CanvasGroups to FadeIn/Out")]
    public CanvasGroup titleMenuCanvasGroup;
    /// <summary>
    /// Each IsOpaque flag records the direction a panel was last sent. The toggle methods read it
    /// to pick fade in or fade out and flip it before the coroutine starts, so a second call during
    /// a fade reverses the target at once.
    /// </summary>
    public bool titleMenuIsOpaque;
    public CanvasGroup gameOverCanvasGroup;
    public bool gameOverCanvasIsOpaque;
    public CanvasGroup gamePanelCanvasGroup;
    public bool gamePanelIsOpaque;
    public CanvasGroup doubleBackButtonCanvasGroup;
    /// <summary>
    /// Unlike the other flags, this one is set and cleared only by the back-button message
    /// coroutines.
    /// </summary>
    public bool backButtonMessageIsOpaque;
    public CanvasGroup settingsCanvasGroup;
    public bool settingsPanelIsOpaque;

    [Space(16)]
    [Header("           All of the Audio Sources used in the game")]
    public AudioSource[] allAudioSourceControl;
    /// <summary>
    /// These two arrays are the ones whose volumes the sliders control. The single source fields
    /// below are what the Play*Sound methods trigger.
    /// </summary>
    public AudioSource[] sFxSources;
    public AudioSource[] musicSources;
    public AudioSource musicSourceOne;
    public AudioSource musicSourceTwo;
    public AudioSource sfxSourceOne;
    public AudioSource sfxSourceTwo;
    public AudioSource sfxSourceThree;
    public AudioSource sfxSourceFour;
    public AudioSource sfxSourceFive;
    public AudioSource sfxSourceSix;

    [Space(16)]
    [Header("I.e. market://details?id=com.example.app&hl=en")]
    [Header("           Link to this apps Google Play Store Page(For 'Rate' Button)")]
    public string marketPlaceStoreAddress;
    public string regularURLStoreAddress;

    //Other
    bool onAndroid;
    bool playButtonClicked;
    /// <summary>
    /// Snapshot of the saved highest gem score taken by SetGemScore. SlowUpdate adds the current
    /// round's gems to it for display.
    /// </summary>
    int gemAmtHolder;

    [Header ("Canvas")]
    public Canvas mCanvas;


    /// <summary>
    /// Found in Start. CheckForPlayerSelectScene toggles input for the whole UI through it.
    /// </summary>
    CanvasGroup rootCanvasGroup;

    bool inPlayerSelectScene;

    //Other
    int tempMusicVol;
    int tempSfxVol;

    public StartupBootstrapAd bStrapper;


    private void Awake()
    {
        // Awake runs before any Start, so the platform check and the bootstrapper flag are settled
        // before Start. On any platform other than Android the ad bootstrapper gets its disable
        // flag.
        onAndroid = AreOnAndroidDevice();
                
        if (onAndroid == false)
        {
            bStrapper.disableBootstrapper = true;
        }
    }

    void Start ()
    {
        // GetComponentInParent also checks this object itself before searching its parents.
        rootCanvasGroup = GetComponentInParent<CanvasGroup>();

        allAudioSourceControl = GetComponentsInChildren<AudioSource>();

        //Set Refrences
        Instance = this;

        //Invoke Repeating SlowUpdate Method
        InvokeRepeating("SlowUpdate", SlowUpdateInterval, SlowUpdateInterval);

        //Title Menu Button Events
        playTMButton.onClick.AddListener(StartLevel);

        //Set GameOver Panel Buttons Events
        restartLevelGOPButton.onClick.AddListener(RestartLevel);

        //Initialize
        SetGemScore();

        // Falls back to 4 when nothing has been saved. The first update call still uses the old
        // GameVariables value. OnSfxValueChanged then copies the slider into GameVariables and
        // applies it again, so the slider decides the final volume. Example: on first launch, 4 *
        // 0.05 gives each effect source a volume of 0.2.
        sFxVolumeSlider.value = PlayerPrefs.GetInt("sFxVol", 4);
        UpdateSoundEffectAudioSourceVolumes();
        OnSfxValueChanged();

        // Same order as for effects, with a default of 2, which gives 2 * 0.05 = 0.1 on each music
        // source.
        musicVolumeSlider.value = PlayerPrefs.GetInt("musicVol", 2);
        UpdateMusicAudioSourceVolumes();
        OnMusicValueChanged();


        if (socialIntegrationsAreReady == false)
        {

        }
    }

    /// <summary>
    /// Compares the fader singleton's scene index with the player-select scene ID. While that scene
    /// is active, the root group stops taking clicks and stops blocking raycasts, so input reaches
    /// that scene's own UI. Because SlowUpdate calls this, a scene change is picked up within one
    /// interval.
    /// </summary>
    public void CheckForPlayerSelectScene()
    {
        if(ScreenFaderSingleton.Instance.GetScene() == (int)SceneEnums.SceneID.PlayerSelectScene)
        {
            rootCanvasGroup.interactable = false;
            rootCanvasGroup.blocksRaycasts = false;
        }
        else
        {
            rootCanvasGroup.interactable = true;
            rootCanvasGroup.blocksRaycasts = true;
        }
    }

    /// <summary>
    /// Runs on the SlowUpdateInterval timer rather than every frame, so texts can lag the game
    /// state by up to one interval.
    /// </summary>
    void SlowUpdate()
    {
        CheckForPlayerSelectScene();

        // While the settings panel is shown, the sliders are re-read each tick so dragging them
        // changes volume without relying on slider events.
        if(settingsPanelIsOpaque)
        {
            OnMusicValueChanged();
            OnSfxValueChanged();
        }
        
        // The gem sum is wrapped in parentheses so it is added as numbers before being joined to
        // the string. For example, a holder of 120 and 7 gems shows "x127", not "x1207".
        int gems = GameVariables.playerGemScore;
        int distance = GameVariables.playerDistanceVar;
        int highestDistance = GameVariables.playerHighestDistanceVar;
        int playercounter = GameVariables.numOfRoundsPlayed;

        //Game Panel
        gemText.text = "x" + (gemAmtHolder + gems);
        playerDistanceText.text = distance + "m";

        //Title Menu
        titleMenuHighestScoreText.text = "Best Score: " + highestDistance;
        titleMenuRoundsPlayedText.text = "Rounds Played: " + playercounter;
        
        //Game Over
        roundScoreGOP.text = "Score: " + distance;
        highestScoreGOP.text = "High Score: " + highestDistance;
    }

    //Update Values
    public void OnSfxValueChanged()
    {
        // The cast truncates the slider value to a whole level. The level is stored in the shared
        // GameVariables and applied to the sources, but it is not saved here.
        tempSfxVol = (int)sFxVolumeSlider.value;
        GameVariables.soundEffectsVolume = tempSfxVol;

        UpdateSoundEffectAudioSourceVolumes();
    }
    public void OnMusicValueChanged()
    {
        // The music counterpart of OnSfxValueChanged: truncate, store in GameVariables, then apply
        // to the music sources.
        tempMusicVol = (int)musicVolumeSlider.value;
        GameVariables.musicVolume = tempMusicVol;

        UpdateMusicAudioSourceVolumes();
    }

    /// <summary>
    /// The only place volumes are saved. The keys must match the ones Start reads, or saved levels
    /// would fall back to their defaults.
    /// </summary>
    public void WriteSoundVolumeChangesToDisk()
    {
        PlayerPrefs.SetInt("musicVol", GameVariables.musicVolume);
        PlayerPrefs.SetInt("sFxVol", GameVariables.soundEffectsVolume);
    }

    /// <summary>
    /// Each level step is 0.05 of full volume, so level 20 maps to 1.0 and level 4 maps to 0.2.
    /// </summary>
    public void UpdateSoundEffectAudioSourceVolumes()
    {
        for (int i = 0; i < sFxSources.Length; i++)
        {
            sFxSources[i].volume = (GameVariables.soundEffectsVolume * 0.05f);
        }
    }
    public void UpdateMusicAudioSourceVolumes()
    {
        for (int i = 0; i < musicSources.Length; i++)
        {
            musicSources[i].volume = (GameVariables.musicVolume * 0.05f);
        }
    }
    /// <summary>
    /// Takes the baseline that SlowUpdate adds round gems to, and shows it straight away so the
    /// text is filled before the first SlowUpdate tick.
    /// </summary>
    public void SetGemScore()
    {
        gemAmtHolder = GameVariables.playerHighestGemScore;
        gemText.text = "x" + gemAmtHolder;
    }
    /// <summary>
    /// Checks the running platform, not the build target, so in the editor this returns false.
    /// </summary>
    public bool AreOnAndroidDevice()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //Fade Methods
    #region
    public void FadeTitlePanel()
    {
        // Input is cut off as soon as a fade-out starts and restored as soon as a fade-in starts,
        // before the alpha reaches 1.
        if(titleMenuIsOpaque)
        {
            titleMenuIsOpaque = false;
            titleMenuCanvasGroup.interactable = false;
            titleMenuCanvasGroup.blocksRaycasts = false;
            StartCoroutine(FadeOutTitleMenu(0, .75f));
        }
        else
        {
            titleMenuIsOpaque = true;
            titleMenuCanvasGroup.interactable = true;
            titleMenuCanvasGroup.blocksRaycasts = true;
            StartCoroutine(FadeInTitleMenu(1, .75f));
        }
    }
    /// <summary>
    /// Only raycast blocking is set here. The coroutines switch interactable at the end of the
    /// fade, so the buttons respond only once the panel is fully shown. Both directions wait 0.5 s
    /// and then fade over 0.25 s.
    /// </summary>
    public void FadeGameOverPanel()
    {
        if (gameOverCanvasIsOpaque)
        {
            gameOverCanvasIsOpaque = false;
            gameOverCanvasGroup.blocksRaycasts = false;
            StartCoroutine(FadeOutGameOverPanel(0, .25f, .5f));
        }
        else
        {
            gameOverCanvasIsOpaque = true;
            gameOverCanvasGroup.blocksRaycasts = true;
            StartCoroutine(FadeInGameOverPanel(1, .25f, .5f));
        }
    }

    /// <summary>
    /// Both branches leave the panel non-interactable and not blocking raycasts, so it only
    /// displays and never takes input.
    /// </summary>
    public void FadeGamePanel()
    {
        if (gamePanelIsOpaque)
        {
            gamePanelIsOpaque = false;
            gamePanelCanvasGroup.interactable = false;
            gamePanelCanvasGroup.blocksRaycasts = false;
            StartCoroutine(FadeOutGamePanel(0, .75f));
        }
        else
        {
            gamePanelIsOpaque = true;
            gamePanelCanvasGroup.interactable = false;
            gamePanelCanvasGroup.blocksRaycasts = false;
            StartCoroutine(FadeInGamePanel(1, .75f));
        }
    }

    /// <summary>
    /// Both coroutines start in the same frame. The message fades in over 0.5 s, stays up until the
    /// fade-out begins after 2.5 s, and is gone about 3.25 s after the call.
    /// </summary>
    public void FadeBackButtonPanel()
    {
        doubleBackButtonCanvasGroup.interactable = false;
        doubleBackButtonCanvasGroup.blocksRaycasts = false;
        StartCoroutine(FadeInBackButtonPanel(1, .5f, 0));
        StartCoroutine(FadeOutBackButtonPanel(0, .75f, 2.5f));
    }

    /// <summary>
    /// Private; reached through OnSettingsPanelButtonPress and OnSettingsPanelBackButtonPress.
    /// </summary>
    void FadeSettingsPanel()
    {

        if (settingsPanelIsOpaque)
        {
            settingsPanelIsOpaque = false;
            settingsCanvasGroup.interactable = false;
            settingsCanvasGroup.blocksRaycasts = false;
            StartCoroutine(FadeOutSettingsPanel(0, .75f, 0f));
        }
        else
        {
            settingsPanelIsOpaque = true;
            settingsCanvasGroup.interactable = true;
            settingsCanvasGroup.blocksRaycasts = true;
            StartCoroutine(FadeInSettingsPanel(1, .75f, 0f));
        }
    }

    public void RateAppInGooglePlay()
    {
        if (onAndroid)
        {
            Application.OpenURL(marketPlaceStoreAddress);
        }
        else
        {
            Application.OpenURL(regularURLStoreAddress);
        }
    }
    #endregion

    //All Coroutines To Do Above Actions
    #region
    IEnumerator FadeInTitleMenu(float aValue, float aTime)
    {
        // Step t grows by deltaTime / aTime, so a fade lasts about aTime seconds at any frame
        // rate. For example, with aTime 0.75 at 60 fps each step is about 0.022, which is roughly
        // 45 frames. The loop ends before t reaches 1, so the assignment after it snaps the alpha
        // to its final value. Starting from the current alpha lets a reversed fade continue from
        // where it stands.
        float alpha = titleMenuCanvasGroup.alpha;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            titleMenuCanvasGroup.alpha = Mathf.Lerp(alpha, aValue, t);
            yield return null;
        }

        titleMenuCanvasGroup.alpha = 1;
    }
    IEnumerator FadeOutTitleMenu(float aValue, float aTime)
    {
        float alpha = titleMenuCanvasGroup.alpha;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            titleMenuCanvasGroup.alpha = Mathf.Lerp(alpha, aValue, t);
            yield return null;
        }

        titleMenuCanvasGroup.alpha = 0;
    }

    IEnumerator FadeInGameOverPanel(float aValue, float aTime, float waitTime)
    {
        // WaitForSeconds counts scaled time, so the delay stretches or pauses with Time.timeScale.
        yield return new WaitForSeconds(waitTime);

        float alpha = gameOverCanvasGroup.alpha;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            gameOverCanvasGroup.alpha = Mathf.Lerp(alpha, aValue, t);
            yield return null;
        }

        gameOverCanvasGroup.alpha = 1;
        // Buttons become clickable only after the panel is fully visible.
        gameOverCanvasGroup.interactable = true;
    }
    IEnumerator FadeOutGameOverPanel(float aValue, float aTime, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        float alpha = gameOverCanvasGroup.alpha;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            gameOverCanvasGroup.alpha = Mathf.Lerp(alpha, aValue, t);
            yield return null;
        }

        gameOverCanvasGroup.alpha = 0;
        gameOverCanvasGroup.interactable = false;
    }

    IEnumerator FadeInGamePanel(float aValue, float aTime)
    {
        float alpha = gamePanelCanvasGroup.alpha;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            gamePanelCanvasGroup.alpha = Mathf.Lerp(alpha, aValue, t);
            yield return null;
        }

        gamePanelCanvasGroup.alpha = 1;
    }
    IEnumerator FadeOutGamePanel(float aValue, float aTime)
    {
        float alpha = gamePanelCanvasGroup.alpha;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            gamePanelCanvasGroup.alpha = Mathf.Lerp(alpha, aValue, t);
            yield return null;
        }

        gamePanelCanvasGroup.alpha = 0;
    }

    IEnumerator FadeInBackButtonPanel(float aValue, float aTime, float waitTime)
    {
        // The flag turns true before any alpha change and stays true until FadeOutBackButtonPanel
        // finishes.
        backButtonMessageIsOpaque = true;
        float alpha = doubleBackButtonCanvasGroup.alpha;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            doubleBackButtonCanvasGroup.alpha = Mathf.Lerp(alpha, aValue, t);
            yield return null;
        }

        doubleBackButtonCanvasGroup.alpha = 1;
    }
    IEnumerator FadeOutBackButtonPanel(float aValue, float aTime, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        float alpha = doubleBackButtonCanvasGroup.alpha;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            doubleBackButtonCanvasGroup.alpha = Mathf.Lerp(alpha, aValue, t);
            yield return null;
        }

        doubleBackButtonCanvasGroup.alpha = 0;
        backButtonMessageIsOpaque = false;
    }

    IEnumerator FadeInSettingsPanel(float aValue, float aTime, float waitTime)
    {
        float alpha = settingsCanvasGroup.alpha;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            settingsCanvasGroup.alpha = Mathf.Lerp(alpha, aValue, t);
            yield return null;
        }

        settingsCanvasGroup.alpha = 1;
    }
    IEnumerator FadeOutSettingsPanel(float aValue, float aTime, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        float alpha = settingsCanvasGroup.alpha;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / aTime)
        {
            settingsCanvasGroup.alpha = Mathf.Lerp(alpha, aValue, t);
            yield return null;
        }

        settingsCanvasGroup.alpha = 0;
    }
    #endregion

    /// <summary>
    /// The game-over panel starts fading and gameHasStarted is cleared before the reload is
    /// requested, so the reloaded level begins in its not-started state.
    /// </summary>
    public void RestartLevel()
    {
        FadeGameOverPanel();
        GameVariables.gameHasStarted = false;
        ScreenFaderSingleton.Instance.FadeAndReloadLevel();
    }
    public void StartLevel()
    {
        // GetInt returns 0 when the key is missing, so the tutorial branch runs until something
        // stores 1 under this key. In that branch the title panel stays up and the game is not
        // started.
        if(PlayerPrefs.GetInt("showedTut") == 1)
        {
            FadeTitlePanel();
            GameVariables.gameHasStarted = true;
        }
        else
        {
            // The tutorial canvas is created from the prefab at the origin, and its setup method
            // is called at once.
            GameObject easyCanvas = Instantiate(GameVariables.GetTutorialCanvasPrefab(), Vector3.zero, Quaternion.identity);
            TutorialCanvas tut = easyCanvas.GetComponent<TutorialCanvas>();
            tut.CallForTutorialCanvas();
        }

    }

    /// <summary>
    /// The panel fade is started, then both sliders are re-read so GameVariables holds their latest
    /// levels before they are written to PlayerPrefs.
    /// </summary>
    public void OnSettingsPanelBackButtonPress()
    {
        FadeSettingsPanel();
        OnSfxValueChanged();
        OnMusicValueChanged();
        WriteSoundVolumeChangesToDisk();
    }
    public void OnSettingsPanelButtonPress()
    {
        //Disables Interaction(s) with buttons while in the SettingsPanelMenu
        FadeSettingsPanel();
    }
    /// <summary>
    /// Each Play*Sound method triggers one fixed source: button clicks use source three, coins use
    /// four and explosions use one.
    /// </summary>
    public void PlayButtonClickedSound()
    {
        sfxSourceThree.Play();
    }
    public void PlayCoinSound()
    {
        sfxSourceFour.Play();
    }
    public void PlayExplosionSound()
    {
        sfxSourceOne.Play();
    }
    public void PlayerSelectScreen()
    {

        // Each call flips its panel relative to its current flag, so the result depends on which
        // panels were showing before the scene change starts.
        FadeGamePanel();
        FadeTitlePanel();

        ScreenFaderSingleton.Instance.FadeAndLoadPlayerSelectScene();
    }
    public void GetCoinsXTimes()
    {
    }
    public void LoadMergeScene()
    {
    }
    public void Unload()
    {
    }
    public void GetCoins()
    {
        // The game scene is unloaded by name without waiting for the async operation. Then the
        // fader singleton and fader canvas are destroyed under both their plain and "(Clone)"
        // names. A single-mode LoadScene only clears objects that belong to loaded scenes, so
        // objects kept across loads must be removed by hand or they would carry into the next
        // scene. DestroyImmediate removes them before the load is requested.
        GameVariables.gameHasStarted = false;

        SceneManager.UnloadSceneAsync("1_GameScene");

        GameObject singleton = GameObject.Find("(singleton)ScreenFaderSingleton");
        if (singleton)
        {
            DestroyImmediate(singleton);
        }
        singleton = GameObject.Find("(singleton)ScreenFaderSingleton(Clone)");
        if (singleton)
        {
            DestroyImmediate(singleton);
        }

        GameObject findFaderCanvas = GameObject.Find("FaderCanvas(DontDestroyOnLoad)");
        if (findFaderCanvas != null)
        {
            DestroyImmediate(findFaderCanvas);
        }
        findFaderCanvas = GameObject.Find("FaderCanvas(DontDestroyOnLoad)(Clone)");
        if (findFaderCanvas != null)
        {
            DestroyImmediate(findFaderCanvas);
        }

        SceneManager.LoadScene("Scene-Dev");
    }

}
