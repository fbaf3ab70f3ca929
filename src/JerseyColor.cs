/// <summary>
/// Six jersey colors, numbered 0 to 5 from Black to Yellow.
/// </summary>
public enum JerseyColor
{
	Black,
	White,
	Red,
	Green,
	Blue,
	Yellow
}
