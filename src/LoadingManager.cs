using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingManager : Singleton<LoadingManager>
{
    [Header("UI")]
    [SerializeField] private Transform _TransformLoadingHud;

    [Header("Text")]
    [SerializeField] private Text _MessageText;

    private Action mOnStart;
    private Action mOnEnd;

    private void Awake()
    {
        // Lives across loads; a second copy that a scene brings is dropped.
        if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public LoadingManager RegisterEvent(Action onStart, Action onEnd)
    {
        mOnStart = onStart;
        mOnEnd = onEnd;
        return this;
    }

    // Loads the scene behind the loading screen when showHud is set, with the message when showMessage
    // is set.
    public LoadingManager Execute(string scene, bool showHud, bool showMessage, string message)
    {
        _TransformLoadingHud.gameObject.SetActive(showHud);
        _MessageText.gameObject.SetActive(showMessage);
        _MessageText.text = message;
        StartCoroutine(Loading(scene, mOnStart, mOnEnd));
        mOnStart = null;
        mOnEnd = null;
        return this;
    }

    private IEnumerator Loading(string scene, Action onStart, Action onEnd)
    {
        if (onStart != null)
        {
            onStart();
        }
        SceneManager.LoadScene(scene);
        // The new scene is active on the next frame.
        yield return null;
        if (onEnd != null)
        {
            onEnd();
        }
        _TransformLoadingHud.gameObject.SetActive(false);
    }
}
