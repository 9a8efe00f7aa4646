using UnityEngine;

/// <summary>
/// One lucky draw reward; its TweenAlpha and TweenScale bring it in after ResetAlpha.
/// </summary>
public class KXRewardItem : KXUI
{
    public UIWidget Body;
    public UILabel RewardLabel;

    public void ResetAlpha()
    {
        Body.alpha = 0f;
    }

    public void SetReward(RewardModel reward)
    {
        RewardLabel.text = reward.Name + " x" + reward.Qty;
    }
}
