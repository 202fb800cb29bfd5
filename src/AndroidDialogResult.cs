/// <summary>
/// Outcomes of an Android dialog, numbered from YES as 0 through CLOSED as 5.
/// </summary>
public enum AndroidDialogResult {
    YES = 0,
    NO = 1,
    RATED = 2,
    REMIND = 3,
    DECLINED = 4,
    CLOSED = 5 
}
