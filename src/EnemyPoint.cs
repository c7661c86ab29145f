using UnityEngine;

/// <summary>
/// A spawn point of enemies: while it runs it holds one enemy of the current light type.
/// </summary>
public class EnemyPoint : MonoBehaviour
{
	/// <summary>
	/// Enemy prefab of each light type; either may be empty.
	/// </summary>
	public GameObject lightEnemy;
	public GameObject darkEnemy;
	public GameObject deathAnimation;

	public Transform target;
	public Vector3 viewSize;

	protected LightManager.LightTypes _currentLightType;
	protected bool _isRuning;
	protected bool enemyDestroyed;
	protected EnemyBase enemy;

	public bool isRuning {
		get { return _isRuning; }
	}

	/// <summary>
	/// A change while the point runs swaps its enemy for the other light's.
	/// </summary>
	public LightManager.LightTypes currentLightType {
		get { return _currentLightType; }
		set {
			bool changed = value != _currentLightType;
			_currentLightType = value;
			if (changed && _isRuning && !enemyDestroyed) {
				despawnEnemy();
				spawnEnemy();
			}
		}
	}

	public void StartPoint()
	{
		_isRuning = true;
		enemyDestroyed = false;
		spawnEnemy();
	}

	public void StopPoint()
	{
		_isRuning = false;
		despawnEnemy();
	}

	/// <summary>
	/// True when the enemy is this point's; it stays gone while the point runs.
	/// </summary>
	public bool destroyEnemy(GameObject enemy, GameObject destroyObject, bool callEnemyDestroy)
	{
		if (this.enemy == null || this.enemy.gameObject != enemy) {
			return false;
		}
		if (callEnemyDestroy) {
			this.enemy.destroyEnemey(destroyObject);
			if (deathAnimation != null) {
				Transform death = PoolManager.Pools[EnemyManager.ENEMIES_DEATH_POOL].Spawn(deathAnimation.transform);
				death.GetComponent<DeathEnemyAnimation>().playDeath(enemy.transform.position);
			}
		}
		despawnEnemy();
		enemyDestroyed = true;
		return true;
	}

	/// <summary>
	/// Also stops the point, so that it starts again when it comes in range.
	/// </summary>
	public void destroyAllEnemies(GameObject destroyObject, bool callEnemyDestroy)
	{
		if (enemy != null) {
			destroyEnemy(enemy.gameObject, destroyObject, callEnemyDestroy);
		}
		StopPoint();
	}

	protected void spawnEnemy()
	{
		GameObject prefab = _currentLightType == LightManager.LightTypes.LIGHT ? lightEnemy : darkEnemy;
		if (prefab == null) {
			return;
		}
		enemy = PoolManager.Pools[EnemyManager.ENEMIES_POOL].Spawn(prefab.transform).GetComponent<EnemyBase>();
		enemy.transform.position = transform.position;
		enemy.target = target;
	}

	protected void despawnEnemy()
	{
		if (enemy != null) {
			PoolManager.Pools[EnemyManager.ENEMIES_POOL].Despawn(enemy.transform);
			enemy = null;
		}
	}
}
