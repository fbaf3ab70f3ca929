/// <summary>
/// Three formation values, numbered 0 to 2: F22, F13, F31.
/// </summary>
public enum TeamFormation
{
	F22,
	F13,
	F31
}
