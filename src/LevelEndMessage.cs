/// <summary>
/// Sent when the level ends.
/// </summary>
public class LevelEndMessage : Message
{
	public LevelEndMessage(string name) : base(name)
	{
	}
}
