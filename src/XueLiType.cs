/// <summary>
/// XueLi levels from gaozhong to boshi; XueLiType_count, at 5, counts them.
/// </summary>
public enum XueLiType
{
	XueLi_gaozhong,
	XueLi_dazhuan,
	XueLi_benke,
	XueLi_yanjiusheng,
	XueLi_boshi,
	XueLiType_count,
}
