using UnityEngine;

/// <summary>
/// Plays an enemy's death once, then goes back to its pool, or is destroyed when it has none.
/// </summary>
[RequireComponent(typeof(tk2dAnimatedSprite))]
public class DeathEnemyAnimation : MonoBehaviour
{
	protected bool spawned;

	private void OnSpawned()
	{
		spawned = true;
	}

	public void playDeath(Vector3 position)
	{
		transform.position = position;
		tk2dAnimatedSprite sprite = GetComponent<tk2dAnimatedSprite>();
		sprite.animationCompleteDelegate = deathEnd;
		sprite.Play();
	}

	protected void deathEnd(tk2dAnimatedSprite sprite, int clipId)
	{
		if (spawned) {
			PoolManager.Pools[EnemyManager.ENEMIES_DEATH_POOL].Despawn(transform);
		} else {
			Destroy(gameObject);
		}
	}
}
