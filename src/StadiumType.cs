/// <summary>
/// Three stadium sizes, numbered 0 to 2: Large, Medium, Small.
/// </summary>
public enum StadiumType
{
	Large,
	Medium,
	Small
}
