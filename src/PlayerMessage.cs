/// <summary>
/// Sent when the player jumps or dies.
/// </summary>
public class PlayerMessage : Message
{
	public PlayerMessage(string name) : base(name)
	{
	}
}
