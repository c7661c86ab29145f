/*
 * Gives the player a touch-driven jetpack for the item's lifetime. Setting target disables
 * platform holding and plays the start clip; only after that clip's callback does Update count
 * lifetime and lift the player while any touch is down. When the lifetime runs out, the item plays
 * the landing clip until the player is grounded, then removes its listeners, restores holding and
 * destroys itself.
 */
using UnityEngine;

/// <summary>
/// Adiciona o controle do jetpack ao player, que r??ra digita????o e acrescenta a funcionalidade de movimentar para cima enquanto o jogador estiver
/// pressionando.
/// </summary>
public class JetPackItem : ItemBase {

	[MultiRange(0, 10, "Velocidade em que o jetpack ir?? subir o jogador.")]
	public float velocity;
	public string startFlyAnimation;
	public string flyAnimation;
	public string stopFlyAnimation;
	public ParticleSystem jetPackParticle;

	protected PlataformMove playerMove;
	protected PlayerAnimation playerAnimation;
	protected PlataformaHold plataformHold;
	protected bool playFirstAnimation;
	/// <summary>
	/// Gate for flight, set by startFlyHandler or by a light change; until it is set, Update
	/// neither lifts the player nor counts lifetime.
	/// </summary>
	protected bool firtsAnimationFinish;
	protected bool destroyJetPack;
	/// <summary>
	/// While set, Update returns early for as long as the target plays a special animation.
	/// </summary>
	protected bool waitingLight;

	public override Transform target
	{
		get{
			return this._target;
		}
		set
		{
			this._target = value;
			this.playerMove = value.GetComponent<PlataformMove>();
			this.playerAnimation =value.GetComponent<PlayerAnimation>();
			this.plataformHold = value.GetComponent<PlataformaHold>();
			// playFirstAnimation limits the start clip to the first assignment. The target must
			// carry PlataformaHold, because it is disabled here without a check.
			if (this.playerAnimation != null && !this.playFirstAnimation)
            {
				this.firtsAnimationFinish = false;
				this.playFirstAnimation = true;
				this.plataformHold.isEnabled = false;
				this.playerAnimation.playSpecialAnimation(this.startFlyAnimation, this.startFlyHandler, true);
			}
		}
	}

	protected override void Awake()
	{
		base.Awake();
		this._addToPlayer = true;
		this.destroyJetPack = false;
		// Verifica se a classe ?? extendida ou ?? usada diretamente.
		if (this.playerAnimation != null && !this.playFirstAnimation)
        {
			this.firtsAnimationFinish = false;
			this.playerAnimation.playSpecialAnimation(this.startFlyAnimation, this.startFlyHandler, true);
			this.playFirstAnimation = true;
		}

        if (this.jetPackParticle != null)
        {
            if (LightManager.currentLightType == LightManager.LightTypes.LIGHT)
                this.jetPackParticle.startColor = Color.white;
            else
                this.jetPackParticle.startColor = Color.black;
        }

        // Both listeners are removed only in onPlayerDeath, which is also the only path to the
        // base destroy.
        MessageDispatcher.AddListener<LightMessager>("onStartLightChange", onLightChange);
        MessageDispatcher.AddListener<PlayerMessage>("onDeath", onPlayerDeath);
	}

	protected override void Update()
	{
        // playerMove comes from target, so target must be set before the first Update.
        if (!this.pause && this.isEnabled && this.playerMove.isEnabled)
        {
			// Replays the stop clip each frame until the player is grounded, then finishes through
			// onPlayerDeath(null).
			if(destroyJetPack)
            {
				this.playerAnimation.playSpecialAnimation(this.stopFlyAnimation);
				if (this.playerMove.isGround)
                {
					this.playerAnimation.stopSpecialAnimation();
					this.onPlayerDeath(null);
				}
			}
			else if (this.firtsAnimationFinish && !this.pause && this.isEnabled)
            {
				// espera a luz do faro acabar, para iniciar novamente a animacao
				if(this.waitingLight && this.playerAnimation.isPlaingSpecialAnimation())
                {
					return;
				}
                this.waitingLight = false;

				// Lifetime accumulates only from this point, after the start clip and any light
				// wait.
				base.Update();

				// Ignora o deslizamento do player nas plataformas
				this.playerMove.ignorePlataformSlide(true);

				// Verifica se o player ir?? voar.
                if(this.VerifyFly())
                {
                    if(this.playerAnimation.tk2danimation.CurrentClip.name != this.flyAnimation)
                        this.playerAnimation.playSpecialAnimation(this.flyAnimation);
				
				    // Lift is velocity per second scaled by frame time; a velocity of 6 at 60 fps
				    // raises the player 0.1 units per frame.
				    this.playerMove.modifyPlataformMoveDirection(new Vector3(0, this.velocity * Time.deltaTime, 0));
				    this.playerMove.modifyAllowGravity(false);
                    if (jetPackParticle != null)
                        this.jetPackParticle.enableEmission = true;
				}
                else
                {
                    // Verifica se o player est?? no ch??o.
                    if (Physics.Raycast(transform.position, transform.TransformDirection(-Vector3.up), 0.2f))
                    {
                        this.playerAnimation.playSpecialAnimation(this.flyAnimation);
                    }
                    else
                        this.playerAnimation.playSpecialAnimation(this.stopFlyAnimation);
                    if (jetPackParticle != null)
                        this.jetPackParticle.enableEmission = false;
                }
			}
		}
	}

	public void startFlyHandler(tk2dAnimatedSprite sprite, int animation)
	{
		this.firtsAnimationFinish = true;
	}


	protected bool VerifyFly()
	{
       	// Any touch counts; where the touch is does not matter.
       	if (Input.touchCount > 0)
            return true;

        return false;
	}

	/// <summary>
	/// Override do metodo destroyItem para tratar o final dos jetPacks.
	/// </summary>
	public override void destroyItem()
	{
        // Defers removal so the player can land first; Update completes it.
        this.destroyJetPack = true;
	}

    protected void onLightChange(Message message)
    {
        // Light changes flagged as reloading are ignored.
        if(!((LightMessager)message).isReloading)
        {
            this.waitingLight = true;
            this.firtsAnimationFinish = true;
        } 
    }

    protected void onPlayerDeath(Message message)
    {
        MessageDispatcher.RemoveListener<LightMessager>("onStartLightChange", onLightChange);
        MessageDispatcher.RemoveListener<PlayerMessage>("onDeath", onPlayerDeath);
        this.plataformHold.isEnabled = true;
       	base.destroyItem();
    }
}
