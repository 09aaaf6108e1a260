/// <summary>
/// Department kinds; Dep_Count comes after the last one, so its value, 7, is the number of
/// departments.
/// </summary>
public enum DepType
{
	DepType_xingzheng,
	DepType_caiwu,
	DepType_canyin,
	DepType_gongcheng,
	DepType_kefang,
	DepType_kangle,
	DepType_baoan,
	Dep_Count,
}
