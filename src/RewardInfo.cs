/// <summary>
/// Reward that pairs a RewardType with an amount stored as a 64-bit long.
/// </summary>
public struct RewardInfo
{
    public RewardType type;
    public long rewardvalue;
}
