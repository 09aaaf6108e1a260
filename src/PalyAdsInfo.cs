/// <summary>
/// Delegate and struct that carry an ad state, a string, a callback taking the same struct, and a
/// success flag.
/// </summary>
public delegate void PalyAdsDelegate(PalyAdsInfo info);

public struct PalyAdsInfo
{
    public AdsState asdState;
    public string tempData;
    public PalyAdsDelegate palyAdsCallBack;
    public bool isPlayOk;
}
