/*
 * Controls touch on the board and keeps a pending merge reward. OfferMergeReward stores an amount
 * and opens the reward dialog. RewardCoinNormal later adds that stored amount to the player's
 * coins, saves them, and posts RefreshUICoins so the coin label redraws.
 */
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    [Header("Board")]
    [SerializeField] private CanvasGroup _BoardGroup;

    /// <summary>
    /// Stored as value x 1000^unit. It stays zero until an offer is made, so RewardCoinNormal
    /// before any offer adds nothing.
    /// </summary>
    private double mRewardCoins;
    private int mRewardUnit;

    public void DisableTouch()
    {
        _BoardGroup.interactable = false;
        _BoardGroup.blocksRaycasts = false;
    }

    public void EnableTouch()
    {
        _BoardGroup.interactable = true;
        _BoardGroup.blocksRaycasts = true;
    }

    // Keeps the merge reward that closing the dialog grants, then opens the dialog.
    public void OfferMergeReward(double _coins, int _unit)
    {
        mRewardCoins = _coins;
        mRewardUnit = _unit;
        Singleton<MergeRewardManager>.Instance.MergeReward(_coins, _unit);
    }

    public void RewardCoinNormal()
    {
        // For example, 500 at unit 1 plus 2 at unit 2 moves to unit 2 as 0.5 + 2, giving 2.5 at
        // unit 2.
        Helper.AddValue(ref PlayerData.Coins, ref PlayerData.CoinUnit, mRewardCoins, mRewardUnit);
        PlayerData.SaveCoins();
        this.PostActionEvent(ActionEnums.ActionID.RefreshUICoins, null);
    }
}
