/// <summary>
/// Plain struct of three ints, playDays, curShowType and curPlayCount, each zero by default.
/// </summary>
public struct PlayAdsConfig
{
    public int playDays;
    public int curShowType;
    public int curPlayCount;
}
