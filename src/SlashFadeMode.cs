/// <summary>
/// Declares two fade modes: Square as 0 and Linear as 1.
/// </summary>
public enum SlashFadeMode {
    Square = 0,
    Linear = 1
}
