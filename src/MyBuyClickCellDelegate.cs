/// <summary>
/// Delegate type for click handlers that receive the BuyCell that was clicked.
/// </summary>
public delegate void MyBuyClickCellDelegate(BuyCell cell);
