/// <summary>
/// Names the four ad formats: full-screen video, rewarded video, splash and banner.
/// </summary>
public enum AdsType
{
	AdsType_fullScreenVideoAd,
	AdsType_rewardVideo,
	AdsType_splashAd,
	AdsType_banner,
}
