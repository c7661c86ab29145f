/// <summary>
/// Tells whether the game is now paused.
/// </summary>
public class PauseMessage : Message
{
	public bool pause;

	public PauseMessage(string name, bool pause) : base(name)
	{
		this.pause = pause;
	}
}
