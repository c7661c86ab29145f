/*
 * Applies movement modifiers, and optionally death protection, to the target for the item's
 * lifetime. Each unpaused frame, Update sends every modifier to the target's PlataformMove again.
 * destroyItem lifts the protection before the base destroy.
 */
using UnityEngine;

/// <summary>
/// Classe para cria????o de itens que modificam o Player. <see cref="ItemBase"/>
/// </summary>
public class PlayerChangeItem : ItemBase {

	[MultiRange(0, 5, "Modifica a velocidade m??xima que o alvo pode alcan??ar.")]
	public float modifyMaxSpeed;
	[MultiRange(0, 5, "Modifica a acelera????o do alvo.")]
	public float modifyAcceleration;
	[MultiRange(0, 5, "Modifica a acelera????o do alvo.")]
	public float modifyJumpHeight;
	[MultiRange(0, 5, "Modifica a for??a da gravidade exercida sobre o alvo.")]
	public float modifyGravity;
	[MultiRange(0, 5, "Modifica a distancia m??xima que o alvo pode cair sem ser penalizado.")]
	public float modifyMaxFallHeight;
	public bool allowGravity = false;
	public bool allowDie = true;
	public ParticleSystem itemParticle;
	
	protected PlataformMove plataform;
	protected PlayerDeath playerDeath;
	protected tk2dAnimatedSprite sprite;

	public override Transform target{
		get{
			return this._target;
		}
		set{
			this._target = value;
			// A null target is accepted and leaves the cached components unchanged.
			if(this._target != null)
			{
				this.plataform = (target as Transform).GetComponent<PlataformMove>();
				this.playerDeath = (target as Transform).GetComponent<PlayerDeath>();
			}
		}
	}

	protected override void Awake()
	{
		this._addToPlayer = true;
		this.sprite = this.GetComponent<tk2dAnimatedSprite>();
		base.Awake();
	}

	protected override void Update()
	{
		// Runs the base lifetime check before the modifiers are applied.
		base.Update();
		if (!this.pause && this.isEnabled)
        {
			if(this.plataform != null)
			{
				// The values are sent again every frame, not applied only once.
				this.plataform.modifyPlataformMaxSpeed(this.modifyMaxSpeed);
				this.plataform.modifyPlataforAcceleration(this.modifyAcceleration);
				this.plataform.modifyPlataformJumpHeight(this.modifyJumpHeight);
				this.plataform.modifyPlataformGravity(this.modifyGravity);
				this.plataform.modifyPlataformMaxFallHeight(this.modifyMaxFallHeight);
				this.plataform.modifyAllowGravity(this.allowGravity);
			}
		
			// While allowDie is false, protection is renewed every frame.
			if(!this.allowDie && this.playerDeath != null)
				this.playerDeath.protectedPlayer();
		}
	}

	public override void destroyItem()
	{
		// Matches the per-frame protection, so the player can die again once the item ends.
		if(!this.allowDie && this.playerDeath != null)
			this.playerDeath.unprotectedPlayer();
		base.destroyItem();
	}

	public override void onPause (PauseMessage pauseMessanger)
	{
		base.onPause (pauseMessanger);
		// The sprite resumes with Resume, and the particle restarts with Play.
		if (this.pause)
        {
            if (this.sprite)
                this.sprite.Pause();
            if (this.itemParticle)
                this.itemParticle.Pause();
		} else {
            if (this.sprite)
                this.sprite.Resume();
            if (this.itemParticle)
                this.itemParticle.Play();
		}
	}
}
