using UnityEngine;

/// <summary>
/// Kills the player with the death animation of its cause, then tells everyone.
/// </summary>
public class PlayerDeath : MonoBehaviourExtends
{
	public enum DeathType
	{
		ENEMY,
		FALL
	}

	public string enemyDeathAnimation;
	public string fallDeathAnimation;

	protected bool isProtected;
	protected bool isDying;

	/// <summary>
	/// False while the player is protected or already dying; else the death animation holds the
	/// player and "onDeath" goes out at its end.
	/// </summary>
	public bool killPlayer(DeathType deathType, Transform killer)
	{
		if (isProtected || isDying) {
			return false;
		}
		isDying = true;
		string clip = deathType == DeathType.ENEMY ? enemyDeathAnimation : fallDeathAnimation;
		GetComponent<PlayerAnimation>().playSpecialAnimation(clip, deathAnimationEnd, true, true);
		return true;
	}

	protected void deathAnimationEnd(tk2dAnimatedSprite sprite, int clipId)
	{
		MessageDispatcher.Broadcast<PlayerMessage>(new PlayerMessage("onDeath"), DispatcherMode.DONT_REQUIRE_LISTENER);
		isDying = false;
	}

	public void protectedPlayer()
	{
		isProtected = true;
	}

	public void unprotectedPlayer()
	{
		isProtected = false;
	}
}
