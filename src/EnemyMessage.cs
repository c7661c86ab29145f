/// <summary>
/// Names the enemy that the message is about.
/// </summary>
public class EnemyMessage : Message
{
	public EnemyBase enemy;

	public EnemyMessage(string name, EnemyBase enemy) : base(name)
	{
		this.enemy = enemy;
	}
}
