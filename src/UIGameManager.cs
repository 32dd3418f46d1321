/*
 * Keeps the coin label current. It registers for RefreshUICoins in Awake, then redraws on Start
 * and on each such event, formatting with ApplicationManager.AppendFromUnit. It also reports the
 * coin hud's position.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameManager : Singleton<UIGameManager>
{
    [Header("UI")]
    [SerializeField] private Text _LabelCoins;

    [Header("UI")]
    [SerializeField] private Transform _TransformHubCoins;

    private void Awake()
    {
        this.RegisterActionEvent(ActionEnums.ActionID.RefreshUICoins, delegate { RefreshCoins(); });
    }

    private void Start()
    {
        RefreshCoins();
    }

    public Vector3 GetPositionHubCoins()
    {
        return _TransformHubCoins.position;
    }

    private void RefreshCoins()
    {
        // With decimals, 2.5 at unit 2 shows as "2.5M".
        _LabelCoins.text = Singleton<ApplicationManager>.Instance.AppendFromUnit(PlayerData.Coins, PlayerData.CoinUnit, true);
    }
}
