/// <summary>
/// Contract with a single method, InitInfo, which takes no arguments and returns nothing.
/// </summary>
public interface IGameManager
{
	void InitInfo();
}
