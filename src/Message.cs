/// <summary>
/// A message of the dispatcher; its name chooses the listeners.
/// </summary>
public class Message
{
	public string name;

	public Message(string name)
	{
		this.name = name;
	}
}
