/*
 * Super-jump power-up that sends its extra jump height to the target's PlataformMove again every
 * frame and plays its particle on each onJump message. The listener is removed in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// Item que adiciona superpulo ao player. <see cref="ItemBase"/>
/// </summary>
public class SuperJumpItem : ItemBase {

	[MultiRange(0, 5, "Modifica a altura m??xima do pulo que o alvo pode alcan??ar.")]
	public float addMaxJumpHeight;
    public ParticleSystem particle;

	protected PlataformMove plataform;

	public override Transform target{
		get{
			return this._target;
		}
		set{
			this._target = value;
			// The target must be non-null here, because GetComponent is called without a check.
			this.plataform = (target as Transform).GetComponent<PlataformMove>();
		}
	}

	protected override void Awake()
	{
		this._addToPlayer = true;
		base.Awake();
        MessageDispatcher.AddListener<PlayerMessage>("onJump", onPlayerJump);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		MessageDispatcher.RemoveListener<PlayerMessage>("onJump", onPlayerJump);
	}

	protected override void Update()
	{
		base.Update();
		if(this.plataform != null)
		{
			this.plataform.modifyPlataformJumpHeight(this.addMaxJumpHeight);
		}
	}

    protected void onPlayerJump(Message message)
    {
        if (this.particle != null)
            this.particle.Play();
    }
}
