/// <summary>
/// Delegate type for click handlers that receive the ZiChanCell that was clicked.
/// </summary>
public delegate void MyClickCellDelegate(ZiChanCell cell);
