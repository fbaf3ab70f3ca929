/// <summary>
/// Two pool choices, PoolA as 0 and PoolB as 1.
/// </summary>
public enum PoolType
{
	PoolA,
	PoolB
}
