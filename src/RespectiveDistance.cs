/// <summary>
/// Red is 0 and Yellow 1, Green is 3, TackleDistance 4, and none is 2.
/// </summary>
public enum RespectiveDistance
{
	Red,
	Yellow,
	Green = 3,
	TackleDistance
}
