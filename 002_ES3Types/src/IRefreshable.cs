/// <summary>
/// Single Refresh call for objects that can update their state on demand.
/// </summary>
public interface IRefreshable
{
	void Refresh();
}
