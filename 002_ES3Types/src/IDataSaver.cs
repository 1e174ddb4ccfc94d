/// <summary>
/// Pair of calls for saving and loading an object's data.
/// </summary>
public interface IDataSaver
{
	void SaveData();

	void LoadData();
}
