/// <summary>
/// Profile image sizes with lowercase names: large, normal, small and square, numbered 0 to 3.
/// </summary>
public enum FacebookProfileImageSize {
    large = 0,
    normal = 1,
    small = 2,
    square = 3
}
