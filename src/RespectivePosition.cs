/// <summary>
/// Four relative positions, numbered 0 to 3: Front, Left, Right, Back.
/// </summary>
public enum RespectivePosition
{
	Front,
	Left,
	Right,
	Back
}
