/// <summary>
/// Personal levels 0 through 10; PersonalLvl_count, at 11, gives how many levels there are.
/// </summary>
public enum PersonalLvl
{
	PersonalLvl_0,
	PersonalLvl_1,
	PersonalLvl_2,
	PersonalLvl_3,
	PersonalLvl_4,
	PersonalLvl_5,
	PersonalLvl_6,
	PersonalLvl_7,
	PersonalLvl_8,
	PersonalLvl_9,
	PersonalLvl_10,
	PersonalLvl_count,
}
