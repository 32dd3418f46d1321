/*
 * Draws the merge reward panel. Init formats the coin amount, EnableHud shows the panel and
 * applies the current language texts, and Close hides the panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIMergeRewardManager : MonoBehaviour
{
    [Header("UI")]
    [SerializeField] private Transform _TransformMergeHud;

    [Header("UI")]
    [SerializeField] private Text _LabelCoins;

    [Header("Language")]
    [SerializeField] private Text _LabelReward;
    [Header("Language")]
    [SerializeField] private Text _label_congrat;
    [Header("Language")]
    [SerializeField] private Text _label_Get1;
    [Header("Language")]
    [SerializeField] private Text _label_Get2;

    public void Init(double _coins, int _unit)
    {
        double coin = _coins;
        int unit = _unit;

        // FixUnit works on local copies, so the caller's coin and unit values stay unchanged.
        Helper.FixUnit(ref coin, ref unit);

        // The amount is always prefixed with "+", for example "+" followed by AppendFromUnit's
        // text.
        _LabelCoins.text = "+" + Singleton<ApplicationManager>.Instance.AppendFromUnit(coin, unit, true);
    }

    public void EnableHud()
    {
        if (_TransformMergeHud != null)
        {
            _TransformMergeHud.gameObject.SetActive(true);
        }

        // Texts are refreshed on every open, so a language change takes effect the next time the
        // panel is shown.
        RefreshLanguage();
    }

    public void RefreshLanguage()
    {
        this._LabelReward.text = ApplicationLanguage.Text_label_reward;
        this._label_congrat.text = ApplicationLanguage.Text_label_congra;
        // Both get labels show the same getx3 text.
        this._label_Get1.text = ApplicationLanguage.Text_label_getx3;
        this._label_Get2.text = ApplicationLanguage.Text_label_getx3;
    }

    public void Close()
    {
        if (_TransformMergeHud != null)
        {
            _TransformMergeHud.gameObject.SetActive(false);
        }
    }
}
