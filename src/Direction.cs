/// <summary>
/// Two direction values, Forward as 0 and Right as 1.
/// </summary>
public enum Direction
{
	Forward,
	Right
}
