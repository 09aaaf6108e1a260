/// <summary>
/// Gives enum names to text ids 134 and 174 of LgManager's table.
/// </summary>
public enum LgType
{
	LgType_134 = 134,
	LgType_174 = 174,
}
