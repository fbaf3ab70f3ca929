/// <summary>
/// One team member's looks. Team draws the three values 0 to 4: hair style, hair colour and skin
/// colour, in that order.
/// </summary>
public class Player
{
	public Gender gender;
	public int hairStyle;
	public int hairColor;
	public int skinColor;

	public Player()
	{
	}

	public Player(int[] values, Gender g)
	{
		gender = g;
		hairStyle = values[0];
		hairColor = values[1];
		skinColor = values[2];
	}
}
