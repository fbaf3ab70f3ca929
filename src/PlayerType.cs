/// <summary>
/// Three player roles: Defender 0, Midfielder 1 and Attacker 2.
/// </summary>
public enum PlayerType
{
	Defender,
	Midfielder,
	Attacker
}
