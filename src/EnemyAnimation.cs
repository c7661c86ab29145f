using UnityEngine;

/// <summary>
/// Turns an enemy's sprite to its target and plays its walk and attack clips.
/// </summary>
[RequireComponent(typeof(tk2dAnimatedSprite))]
public class EnemyAnimation : MonoBehaviourExtends
{
	public string walkAnimation;
	public string attackAnimation;

	protected EnemyBase enemy;
	protected tk2dAnimatedSprite tk2danimation;
	protected bool attacking;
	protected int _side = 1;

	/// <summary>
	/// 1 when the enemy faces right, -1 left.
	/// </summary>
	public int side {
		get { return _side; }
	}

	protected override void Awake()
	{
		base.Awake();
		enemy = GetComponent<EnemyBase>();
		tk2danimation = GetComponent<tk2dAnimatedSprite>();
	}

	protected virtual void Update()
	{
		if (!pause && isEnabled && enemy.target != null) {
			_side = enemy.target.position.x < transform.position.x ? -1 : 1;
			if (!attacking && (tk2danimation.CurrentClip == null || tk2danimation.CurrentClip.name != walkAnimation)) {
				tk2danimation.Play(walkAnimation);
			}
		}
	}

	/// <summary>
	/// Plays the attack clip once, then the walk again.
	/// </summary>
	public void playAttackAnimation()
	{
		attacking = true;
		tk2danimation.Play(attackAnimation);
		tk2danimation.animationCompleteDelegate = attackEnd;
	}

	protected void attackEnd(tk2dAnimatedSprite sprite, int clipId)
	{
		attacking = false;
		tk2danimation.Play(walkAnimation);
	}
}
