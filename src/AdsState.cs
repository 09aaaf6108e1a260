/// <summary>
/// Ad load outcomes take values 0 and 1, and play outcomes start at 100 (100 to 102), so the two
/// groups never share a value.
/// </summary>
public enum AdsState
{
	AdsState_loadOk,
	AdsState_loadError,
	AdsState_playOk = 100,
	AdsState_playError,
	AdsState_close,
}
