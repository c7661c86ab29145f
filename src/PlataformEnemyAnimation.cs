/*
 * Adapts enemy animation for platform enemies. The base clip choice runs only while the enemy
 * seeks a target, and the jump clip then overrides it whenever the enemy is off the ground. A walk
 * clip can also be frozen in mid-air and resumed on landing.
 */
using UnityEngine;

[RequireComponent(typeof(PlataformEnemy))]
public class PlataformEnemyAnimation : EnemyAnimation
{
	public string jumpAnimation;

	private PlataformEnemy plataformEnemy;
	public bool walkOnlyOnGround;

	protected override void Awake()
	{
		base.Awake();
		plataformEnemy = gameObject.GetComponent<PlataformEnemy>();
	}

	protected override void Update()
	{
		if(!pause && isEnabled)
		{
			if(plataformEnemy.targetSeeker)
				base.Update();

			if(enemy.isEnabled && !plataformEnemy.isGround && jumpAnimation.Length > 0)
			{
				if(tk2danimation.CurrentClip == null || tk2danimation.CurrentClip.name != jumpAnimation)
				{
					tk2danimation.Play(jumpAnimation);
				}
			}

			if(walkOnlyOnGround && tk2danimation.CurrentClip != null && tk2danimation.CurrentClip.name == walkAnimation) 
			{
				if(plataformEnemy.isGround && tk2danimation.Paused)
				{
					tk2danimation.Resume();
				}
				else if(!plataformEnemy.isGround && !tk2danimation.Paused)
				{
					tk2danimation.Pause();
				}
			}
		}
	}
}
