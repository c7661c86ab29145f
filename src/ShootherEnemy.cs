/*
 * Makes an enemy fire pooled bullets toward its target. Each unpaused, enabled frame recomputes
 * the direction and advances a timer, and spawning resets both.
 */
using UnityEngine;

[RequireComponent(typeof(EnemyAnimation))]
public class ShootherEnemy : EnemyBase 
{
	public GameObject bulletPrefab;
	[MultiRange(0, 10, "A velocidade que o objeto que o inimigo irá atirar deve atingir.")]
	public float bulletSpeed;
	[MultiRange(0, 10, " A quantidade por segundo de tiros que o inimigo deve atirar.")]
	public int shotFrequency;

	protected Vector3 shootDirection;
	protected float lasShootTime;
	protected EnemyAnimation enemyAnimation;

	protected override void Awake()
	{
		base.Awake();
		enemyAnimation = GetComponent<EnemyAnimation>();
	}

	public override void OnSpawned ()
	{
		base.OnSpawned ();
		shootDirection = Vector3.zero;
		lasShootTime = 0;
	}
	
	void Update () 
	{
		if(!pause && isEnabled)
		{
			shootDirection = getShootDirection();
			shoot();
		}
	}

	protected Vector3 getShootDirection()
	{
		// With no target the direction is zero, yet shoot still fires on schedule.
		if(target != null)
			return target.position - transform.position;
		else 
			return Vector3.zero;
	}

	protected void shoot()
	{
		// Fires once the accumulated time exceeds shotFrequency counted as seconds. For example,
		// with shotFrequency 2 a shot comes after just over 2 seconds, and the timer then restarts
		// from this frame's delta, not from zero.
		if(lasShootTime > shotFrequency)
		{
			lasShootTime = Time.deltaTime;
			GameObject _bullet = PoolManager.Pools["EnemiesBullet"].Spawn(bulletPrefab.transform).gameObject;
			_bullet.transform.position = transform.position + (Vector3.right * (enemyAnimation.side * 0.05f));
			_bullet.GetComponent<Bullet>().shoot(shootDirection, bulletSpeed, this);
			enemyAnimation.playAttackAnimation();
		}
		else
			lasShootTime += Time.deltaTime;
	}
}
