/// <summary>
/// Purchase states numbered 0 to 2, so a default zero value reads as PURCHASED.
/// </summary>
public enum GooglePurchaseState
{
    PURCHASED = 0,
    CANCELED = 1,
    REFUNDED = 2
}
