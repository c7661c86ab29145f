using UnityEngine;

/// <summary>
/// A shooter's bullet: flies straight, hits the shooter's target, and goes back to its pool on a hit
/// or once off the screen.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class Bullet : MonoBehaviourExtends
{
	protected Vector3 direction;
	protected float speed;
	protected EnemyBase shooter;

	public void shoot(Vector3 direction, float speed, EnemyBase shooter)
	{
		this.direction = direction.normalized;
		this.speed = speed;
		this.shooter = shooter;
	}

	private void Update()
	{
		if (pause || shooter == null) {
			return;
		}
		transform.position += direction * speed * Time.deltaTime;
		// The screen is centred on the target, as EnemyManager places it
		Vector3 center = shooter.target != null ? shooter.target.position : shooter.transform.position;
		Vector3 viewSize = GUIUtil.getScreenSize(transform.position.z);
		if (Mathf.Abs(transform.position.x - center.x) > viewSize.x / 2 || Mathf.Abs(transform.position.y - center.y) > viewSize.y / 2) {
			despawn();
		}
	}

	private void OnTriggerEnter(Collider collider)
	{
		if (shooter != null && collider.transform == shooter.target) {
			shooter.targetCollision();
			despawn();
		}
	}

	protected void despawn()
	{
		shooter = null;
		PoolManager.Pools[EnemyManager.ENEMIES_BULLET_POOL].Despawn(transform);
	}
}
