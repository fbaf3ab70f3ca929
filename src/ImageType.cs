/// <summary>
/// Two image kinds, splashscreen as 0 and addbaner as 1.
/// </summary>
public enum ImageType
{
	splashscreen,
	addbaner
}
