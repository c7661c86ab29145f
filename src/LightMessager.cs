/// <summary>
/// Tells the new light type; isReloading marks a change made by loading a save point.
/// </summary>
public class LightMessager : Message
{
	public LightManager.LightTypes lightType;
	public bool isReloading;

	public LightMessager(string name, LightManager.LightTypes lightType, bool isReloading) : base(name)
	{
		this.lightType = lightType;
		this.isReloading = isReloading;
	}
}
