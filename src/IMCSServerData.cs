/// <summary>
/// A holder of server data that rebuilds its lookups after a sync.
/// </summary>
public interface IMCSServerData
{
	void buildData();
}
