/// <summary>
/// Achievement states numbered 0 to 2: unlocked, revealed and hidden.
/// </summary>
public enum GPAchievementState
{
    STATE_UNLOCKED = 0,
    STATE_REVEALED = 1,
    STATE_HIDDEN = 2
}
