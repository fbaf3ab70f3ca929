/// <summary>
/// Five league tiers, numbered 0 to 4 from University to Major.
/// </summary>
public enum LeagueType
{
	University,
	Entry,
	Minor,
	Honor,
	Major
}
