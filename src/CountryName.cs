/// <summary>
/// Twenty-five country names, numbered from 0 in the order listed, ARGENTINA through SOUTH_AFRICA.
/// </summary>
public enum CountryName
{
	ARGENTINA,
	AUSTRALIA,
	BELGIUM,
	CANADA,
	CHINA,
	EGYPT,
	ENGLAND,
	FRANCE,
	GERMANY,
	INDIA,
	IRELAND,
	ITALY,
	JAPAN,
	KOREA,
	MALAYSIA,
	NETHERLANDS,
	NEW_ZEALAND,
	NORTH_KOREA,
	PAKISTAN,
	POLAND,
	RUSSIA,
	SCOTLAND,
	SPAIN,
	USA,
	SOUTH_AFRICA
}
