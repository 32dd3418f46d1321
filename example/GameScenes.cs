// The host's part of the Unity editor and player: the build list, the scenes' objects wired as the
// editor would have, the tutorial prefab, and the first scene loaded.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PlaneChellange;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Sets up the game's scenes by hand, doing the wiring that would otherwise come from saved scene
/// files.
/// </summary>
public static class GameScenes
{
    /// <summary>
    /// Holds the inactive roots that Add makes during one sceneLoaded call. Build activates them
    /// and then clears the list, so each scene's roots are activated once and a later load never
    /// touches them again.
    /// </summary>
    private static readonly List<GameObject> roots = new();

    public static void Start()
    {
        EngineHost.Reset();
        // The build list is SceneID's values (0, 1, 2) mapped to names in that order. A scene's
        // build index therefore equals its SceneID number, which both Build and the LoadScene call
        // below rely on.
        EngineHost.BuildScenes = Enum.GetValues<SceneEnums.SceneID>().Select(SceneEnums.GetSceneString).ToArray();
        // Build is subscribed before the first LoadScene call, so that load's sceneLoaded event
        // reaches it.
        SceneManager.sceneLoaded += Build;
        GameObject tutorial = new GameObject("TutorialCanvas");
        // The prefab stays inactive. GameVariables.GetTutorialCanvasPrefab loads it through
        // Resources under the name registered below.
        tutorial.SetActive(false);
        tutorial.AddComponent<TutorialCanvas>();
        tutorial.AddComponent<Text>().text = "Tap to fly";
        EngineHost.RegisterResource("TutorialCanvas", tutorial);
        // Program.Convert also finds this sprite by the path "IconCoin" when a command takes a
        // Sprite argument.
        EngineHost.RegisterResource("IconCoin", new Sprite { name = "IconCoin" });
        // Build index 0, so Build takes its SceneDev branch and creates the manager objects.
        SceneManager.LoadScene((int)SceneEnums.SceneID.SceneDev);
        // Advances the engine by one frame's time (1/30 s in Time) before the first command is
        // read.
        EngineHost.Run(Time.deltaTime);
    }

    // Each scene is built inactive, wired, then activated, so Awake sees the wired fields.
    private static void Build(Scene scene, LoadSceneMode mode)
    {
        if (scene.buildIndex == (int)SceneEnums.SceneID.SceneDev)
        {
            // The roots are activated at the end of Build in the order they are added here.
            Add<ApplicationManager>();
            Add<GameManager>();
            Add<UIGameManager>();
            Add<GameActionManager>();
            Add<MergeRewardManager>();
            Add<MessageManager>();
            Add<LoadingManager>();
            Add<MissionReward>();
        }
        else if (scene.buildIndex == (int)SceneEnums.SceneID.GameScene)
        {
            // The canvas goes through Add, so its root is activated with the other roots at the
            // end of Build.
            Canvas canvas = Add<Canvas>();
            canvas.gameObject.AddComponent<CanvasGroup>();
            GameObject uiObject = new GameObject("UIManager");
            uiObject.transform.SetParent(canvas.transform);
            UIManager ui = uiObject.AddComponent<UIManager>();
            // Set before Wire, which fills only null fields, so this canvas is kept rather than
            // replaced by a new empty child.
            ui.mCanvas = canvas;
            ui.SlowUpdateInterval = 0.5f;
            ui.marketPlaceStoreAddress = "market://details?id=com.example.app&hl=en";
            ui.regularURLStoreAddress = "https://play.google.com/store/apps/details?id=com.example.app";
            Wire(ui);
            // Built after Wire, because the single source fields are null until then. Array fields
            // are not Components, so Wire leaves them alone.
            ui.sFxSources = new[] { ui.sfxSourceOne, ui.sfxSourceTwo, ui.sfxSourceThree, ui.sfxSourceFour, ui.sfxSourceFive, ui.sfxSourceSix };
            ui.musicSources = new[] { ui.musicSourceOne, ui.musicSourceTwo };
            ui.titleMenuIsOpaque = true;
            // Wired CanvasGroups start at alpha 1 with input on, so these four panels are turned
            // fully off here.
            foreach (CanvasGroup panel in new[] { ui.gameOverCanvasGroup, ui.gamePanelCanvasGroup, ui.doubleBackButtonCanvasGroup, ui.settingsCanvasGroup })
            {
                panel.alpha = 0;
                panel.interactable = panel.blocksRaycasts = false;
            }
        }
        // A scene that matches neither branch adds no roots, so nothing is activated for it.
        roots.ForEach(root => root.SetActive(true));
        roots.Clear();
    }

    private static T Add<T>() where T : Component
    {
        GameObject root = new GameObject(typeof(T).Name);
        // Made inactive before AddComponent, so the component's Awake waits until Build activates
        // the root.
        root.SetActive(false);
        roots.Add(root);
        T component = root.AddComponent<T>();
        Wire(component);
        return component;
    }

    // Fills each empty serialized Component or GameObject field with a child object. A Transform
    // field is a hud: the fields after it go under it, and it starts hidden, as a prefab field does.
    private static void Wire(Component component)
    {
        Transform parent = component.transform;
        // GetFields does not return private fields declared on base classes, so only the
        // component's own private [SerializeField] fields are wired.
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            Type type = field.FieldType;
            // Public fields count as serialized, as in Unity. BindingFlags.Instance leaves static
            // fields out.
            bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField));
            // Fields that already hold a value are skipped, such as ones set before Wire or by an
            // earlier wiring pass.
            if (!serialized || field.GetValue(component) != null || !(typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))) continue;
            GameObject child = new GameObject(field.Name);
            child.transform.SetParent(parent);
            // A GameObject field gets the child itself, and a Transform field gets the child's
            // transform. Any other Component type is added to the child, so a Text field gets a
            // new Text on its own child object.
            field.SetValue(component, type == typeof(GameObject) ? child : type == typeof(Transform) ? child.transform : child.AddComponent(type));
            if (type == typeof(GameObject) || type == typeof(Transform)) child.SetActive(false);
            // For example, if LoadingManager's _TransformLoadingHud is visited before
            // _MessageText, the _MessageText child is placed under the hidden hud.
            if (type == typeof(Transform)) parent = child.transform;
            // A MonoBehaviour child is wired the same way. Its own fields get children under it,
            // starting from its own transform.
            if (field.GetValue(component) is MonoBehaviour behaviour) Wire(behaviour);
        }
    }
}
