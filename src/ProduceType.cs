/// <summary>
/// Product kinds 0 through 7; ProduceType_Count is 8, the number of kinds.
/// </summary>
public enum ProduceType
{
ProduceType_0,
ProduceType_1,
ProduceType_2,
ProduceType_3,
ProduceType_4,
ProduceType_5,
ProduceType_6,
ProduceType_7,
ProduceType_Count
}
