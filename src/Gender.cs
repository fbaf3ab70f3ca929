/// <summary>
/// Two gender values, Male as 0 and Female as 1.
/// </summary>
public enum Gender
{
	Male,
	Female
}
