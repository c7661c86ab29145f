using UnityEngine;

/// <summary>
/// The final boss: hidden until the final starts, then it goes after its target.
/// </summary>
public class BigGhostEnemy : EnemyBase
{
	public float speed = 0.5f;

	protected override void Awake()
	{
		base.Awake();
		renderer.enabled = false;
		_isEnabled = false;
	}

	public void StartFinal()
	{
		renderer.enabled = true;
		OnSpawned();
	}

	private void Update()
	{
		if (!pause && isEnabled && target != null) {
			transform.position += (target.position - transform.position).normalized * speed * Time.deltaTime;
		}
	}
}
