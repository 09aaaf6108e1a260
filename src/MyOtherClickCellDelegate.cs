/// <summary>
/// Delegate type for click handlers that receive the OtherCell that was clicked.
/// </summary>
public delegate void MyOtherClickCellDelegate(OtherCell cell);
