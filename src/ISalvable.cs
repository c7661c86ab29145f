/// <summary>
/// An object that keeps its state at each save point.
/// </summary>
public interface ISalvable
{
	void save(int save);

	void load(int save);

	int currentSavePoint();
}
