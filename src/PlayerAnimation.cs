using UnityEngine;

/// <summary>
/// Plays the player's special animations (climbs, items, deaths, the light change) over its run.
/// </summary>
[RequireComponent(typeof(tk2dAnimatedSprite))]
public class PlayerAnimation : MonoBehaviourExtends
{
	public string runAnimation;
	public string lightChangeAnimation;

	protected PlataformMove plataformMove;
	protected bool playingSpecial;

	public tk2dAnimatedSprite tk2danimation {
		get { return GetComponent<tk2dAnimatedSprite>(); }
	}

	protected override void Awake()
	{
		base.Awake();
		plataformMove = GetComponent<PlataformMove>();
		tk2danimation.Play(runAnimation);
		MessageDispatcher.AddListener<LightMessager>("onStartLightChange", onLightChange);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		MessageDispatcher.RemoveListener<LightMessager>("onStartLightChange", onLightChange);
	}

	/// <summary>
	/// Loops the clip, or plays it once and calls onComplete at its end; stopMove holds the player
	/// until the animation is stopped.
	/// </summary>
	public void playSpecialAnimation(string name, tk2dAnimatedSprite.AnimationCompleteDelegate onComplete = null, bool once = false, bool stopMove = false)
	{
		playingSpecial = true;
		tk2danimation.Play(name);
		if (tk2danimation.CurrentClip != null) {
			tk2danimation.CurrentClip.wrapMode = once ? tk2dSpriteAnimationClip.WrapMode.Once : tk2dSpriteAnimationClip.WrapMode.Loop;
		}
		tk2danimation.animationCompleteDelegate = onComplete;
		if (stopMove) {
			plataformMove.isEnabled = false;
		}
	}

	public void stopSpecialAnimation()
	{
		stopSpecialAnimation(false, true);
	}

	/// <summary>
	/// Ends the special animation and lets the player move. resetMove starts the motion from rest,
	/// for a clip that moved the player; playRun shows the run clip at once.
	/// </summary>
	public void stopSpecialAnimation(bool resetMove, bool playRun)
	{
		playingSpecial = false;
		tk2danimation.animationCompleteDelegate = null;
		plataformMove.isEnabled = true;
		if (resetMove) {
			plataformMove.initializeMove();
		}
		if (playRun) {
			tk2danimation.Play(runAnimation);
		}
	}

	public bool isPlaingSpecialAnimation()
	{
		return playingSpecial;
	}

	public void onLightChange(LightMessager message)
	{
		if (!message.isReloading) {
			playSpecialAnimation(lightChangeAnimation, lightChangeEnd, true);
		}
	}

	protected void lightChangeEnd(tk2dAnimatedSprite sprite, int clipId)
	{
		stopSpecialAnimation();
	}
}
