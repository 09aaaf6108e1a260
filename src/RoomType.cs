/// <summary>
/// Room kinds from danrenjian to zongtongfang; RoomCount follows the last one, so its value, 9, is
/// the number of kinds.
/// </summary>
public enum RoomType
{
	RoomType_danrenjian,
	RoomType_biaozhunjian,
	RoomType_dachuangfang,
	RoomType_qinglvfang,
	RoomType_shangwu,
	RoomType_jiejing,
	RoomType_gaojitaofang,
	RoomType_xingzhengtaofang,
	RoomType_zongtongfang,
	RoomCount,
}
