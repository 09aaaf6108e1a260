/// <summary>
/// Reward kinds: money, time or zhuanshi; money is 0 and therefore the default.
/// </summary>
public enum RewardType
{
	RewardType_money,
	RewardType_time,
	RewardType_zhuanshi,
}
