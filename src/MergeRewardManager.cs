/*
 * Shows the merge reward dialog and decides how coins are paid when it closes. MergeReward arms a
 * normal payout, and UpdateValueReward pays a custom amount while cancelling that payout.
 * DisableHud then pays the normal reward only if UpdateValueReward was not called since the last
 * MergeReward.
 */
using UnityEngine;

public class MergeRewardManager : Singleton<MergeRewardManager>, IDialog
{
    [Header("UI")]
    [SerializeField] private UIMergeRewardManager mUI_MergeReward;

    [Header("Data")]
    [SerializeField] private bool normalReward = true;

    public void MergeReward(double _coins, int _unit)
    {
        normalReward = true;
        mUI_MergeReward.Init(_coins, _unit);
        EnableHud();
    }

    public void EnableHud()
    {
        Singleton<ApplicationManager>.Instance.SetDialog(this);
        mUI_MergeReward.EnableHud();
        // Touch stays disabled until DisableHud re-enables it.
        Singleton<GameManager>.Instance.DisableTouch();
    }

    public void DisableHud()
    {
        Singleton<ApplicationManager>.Instance.UnSetDialog(this);
        mUI_MergeReward.Close();
        if (normalReward)
        {
            Singleton<GameManager>.Instance.RewardCoinNormal();
        }
        Singleton<GameManager>.Instance.EnableTouch();
    }

    public void UpdateValueReward(double _coins, int _unit)
    {
        normalReward = false;
        // With both managers present, coins are added only after the 10-coin effect finishes.
        // Without them, coins are added at once.
        if (Singleton<GameActionManager>.Instance != null && Singleton<UIGameManager>.Instance != null)
        {
            Singleton<GameActionManager>.Instance.InstanceFxCoins(Vector3.zero, Singleton<UIGameManager>.Instance.GetPositionHubCoins(), 10, delegate
            {
                Helper.AddValue(ref PlayerData.Coins, ref PlayerData.CoinUnit, _coins, _unit);
                PlayerData.SaveCoins();
                this.PostActionEvent(ActionEnums.ActionID.RefreshUICoins, null);
            });
        }
        else
        {
            Helper.AddValue(ref PlayerData.Coins, ref PlayerData.CoinUnit, _coins, _unit);
            PlayerData.SaveCoins();
            this.PostActionEvent(ActionEnums.ActionID.RefreshUICoins, null);
        }
    }
}
