/*
 * A scene change runs as one coroutine. It fades the canvas group's alpha to 1, loads the scene,
 * waits a frame, makes an additively loaded scene active, then fades back to 0. Input is blocked
 * from the start of the first fade until alpha is back at 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PlaneChellange;

// Fades the screen to black over scene changes. Made on first use, with its fader canvas; both are kept
// across loads.
public class ScreenFaderSingleton : MonoBehaviour
{
    private static ScreenFaderSingleton _Instance;

    public float fadeDuration = 0.5f;

    private CanvasGroup faderCanvasGroup;

    public static ScreenFaderSingleton Instance
    {
        get
        {
            // UnityEngine.Object's equality also treats a destroyed instance as null, so a
            // destroyed fader is created again.
            if (_Instance == null)
            {
                GameObject singleton = new GameObject("(singleton)ScreenFaderSingleton");
                // AddComponent runs Awake on the active object, so faderCanvasGroup exists before
                // Instance returns.
                _Instance = singleton.AddComponent<ScreenFaderSingleton>();
                DontDestroyOnLoad(singleton);
            }
            return _Instance;
        }
    }

    private void Awake()
    {
        GameObject faderCanvas = new GameObject("FaderCanvas(DontDestroyOnLoad)");
        faderCanvas.AddComponent<Canvas>();
        faderCanvasGroup = faderCanvas.AddComponent<CanvasGroup>();
        faderCanvasGroup.alpha = 0;
        faderCanvasGroup.blocksRaycasts = false;
        DontDestroyOnLoad(faderCanvas);
    }

    public int GetScene()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }

    public void FadeAndReloadLevel()
    {
        // Single mode replaces the loaded scenes; the fader and its canvas survive through
        // DontDestroyOnLoad.
        StartCoroutine(FadeAndSwitchScenes(GetScene(), LoadSceneMode.Single));
    }

    // The player select scene is loaded over the current one and made active.
    public void FadeAndLoadPlayerSelectScene()
    {
        StartCoroutine(FadeAndSwitchScenes((int)SceneEnums.SceneID.PlayerSelectScene, LoadSceneMode.Additive));
    }

    IEnumerator FadeAndSwitchScenes(int buildIndex, LoadSceneMode mode)
    {
        yield return Fade(1);
        SceneManager.LoadScene(buildIndex, mode);
        // The load finishes a frame later, and only then can the scene be found and made active.
        yield return null;
        if (mode == LoadSceneMode.Additive)
        {
            SceneManager.SetActiveScene(SceneManager.GetSceneByBuildIndex(buildIndex));
        }
        yield return Fade(0);
    }

    IEnumerator Fade(float finalAlpha)
    {
        faderCanvasGroup.blocksRaycasts = true;
        float alpha = faderCanvasGroup.alpha;
        // With 0.5 s and 1/30 s frames, t steps by 1/15. The fade lerps from the current alpha, so
        // one that starts halfway continues from there.
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / fadeDuration)
        {
            faderCanvasGroup.alpha = Mathf.Lerp(alpha, finalAlpha, t);
            yield return null;
        }

        // The last step stops short of t = 1, so the target alpha is set exactly here.
        faderCanvasGroup.alpha = finalAlpha;
        // Clicks pass through again only once the screen is fully clear.
        faderCanvasGroup.blocksRaycasts = finalAlpha > 0;
    }
}
