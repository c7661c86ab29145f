/*
 * Runs a one-shot light change effect. start takes the particle system from the parent, stores the
 * manager and finish callback, then plays the particles and animation. While the effect is active,
 * enemies touching its trigger are destroyed through the manager, and destroyEffect reports
 * completion and removes the whole effect.
 */
using UnityEngine;

public class LightChangeEffect : MonoBehaviourExtends
{
	public delegate void changeEffectFinish();

	protected EnemyManager enemyManager;
	protected ParticleSystem particle;
	protected changeEffectFinish changeEffectcFinishDelegate;
	
	/// <summary>
	/// Needs start to have run first, because enemyManager is only assigned there.
	/// </summary>
	void OnTriggerEnter(Collider collider)
	{
		EnemyBase _enemyBase = collider.gameObject.GetComponent<EnemyBase>();
		if(_enemyBase != null)
		{
			enemyManager.destroyEnemy(collider.gameObject, gameObject, true);
		}
	}

	public void start(EnemyManager enemy, changeEffectFinish changeEffectcFinishDelegate)
	{
		particle = transform.parent.GetComponent<ParticleSystem>();
		this.changeEffectcFinishDelegate = changeEffectcFinishDelegate;
		enemyManager = enemy;
		particle.Play(true);
		animation.Play();
	}

	public override void onPause (PauseMessage pauseMessanger)
	{
		base.onPause(pauseMessanger);
		if(pause)
		{
			particle.Pause();
			animation["animacao_quadrado"].speed = 0;
		}
		else
		{
			particle.Play();
			animation["animacao_quadrado"].speed = 1;
		}
	}

	public void destroyEffect()
	{
		// The callback runs before the object is deactivated and its parent destroyed.
		changeEffectcFinishDelegate();
		gameObject.SetActive(false);
		Destroy(transform.parent.gameObject);
	}
}
