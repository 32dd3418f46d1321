/*
 * Holds the message popup. SetMessage fills in the text, EnableHud pops the panel in with a scale
 * tween, and Close hides it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIMessageManager : MonoBehaviour
{
    [Header("UI")]
    [SerializeField] private Transform _TransformBonusHud;

    [Header("Text")]
    [SerializeField] private Text _MessageText;

    public void Init()
    {

    }

    public void EnableHud()
    {
        if (_TransformBonusHud != null)
        {
            _TransformBonusHud.gameObject.SetActive(true);
            // Starting from zero scale makes every open replay the full 0.2 s OutBack pop, which
            // overshoots slightly before settling at 1.
            _TransformBonusHud.localScale = Vector3.zero;
            _TransformBonusHud.DOScale(1f, 0.2f).SetEase(Ease.OutBack);
        }
    }

    public void Close()
    {
        if (_TransformBonusHud != null)
        {
            // Hiding is instant, with no reverse tween.
            _TransformBonusHud.gameObject.SetActive(false);
        }
    }

    public void SetMessage(string text)
    {
        if (_MessageText != null)
        {
            _MessageText.text = text;
        }
    }
}
