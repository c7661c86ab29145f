using UnityEngine;

/// <summary>
/// Detects a ledge to the right and plays a climb animation, moving the character so it ends
/// standing on the ledge top.
/// </summary>
public class PlataformaHold : MonoBehaviourExtends {

	public enum HoldType{SHORT, NORMAL, LONG};
	public string shortHoldAnimation;
	public string normalHoldAnimation;
	public string longHoldAnimation;
	public LayerMask plataformLayers;
	
	protected bool isHolding;
	protected float finalY;
	protected PlataformMove plataform;
	protected PlayerAnimation playerAnimation;
	private bool foi;
	
	protected override void Awake () {
		base.Awake();
		this.plataform = this.GetComponent<PlataformMove>();
		this.playerAnimation = this.GetComponent<PlayerAnimation>();
		this.isHolding = false;
	}
	
	void FixedUpdate () {
		// While a climb runs isHolding stays true, so no second climb can start until a finish
		// callback clears it.
		if(!this.pause && this.isEnabled && !this.isHolding){
			//só segura em superficies planas no chão ou em pulos
			if(this.plataform.isGround || this.plataform.moveDirection.y >= 0){
				Debug.DrawRay(this.transform.position, Vector3.right * 0.1f);
				Debug.DrawRay(this.transform.position - Vector3.up * 0.01f, Vector3.right * 0.1f);
				//lado direito está livre e o lado direito embaixo está preso ? pode segurar ! 
				if(!Physics.Raycast(this.transform.position, Vector3.right, 0.1f, this.plataformLayers) &&
				   Physics.Raycast(this.transform.position - Vector3.up * 0.01f, Vector3.right, 0.1f, this.plataformLayers)){
					this.startHold(HoldType.SHORT);
				}
			}else{
				// Falling checks at the top of the renderer bounds, e.g. y 2.0 and height 0.6 give
				// 2.3.
				float alturaPersonagem = this.gameObject.transform.position.y + this.gameObject.renderer.bounds.size.y / 2.0f;
				
				Debug.DrawRay(new Vector3(this.transform.position.x, alturaPersonagem, this.transform.position.z), Vector3.right * 0.1f);
				Debug.DrawRay(new Vector3(this.transform.position.x, alturaPersonagem - 0.02f, this.transform.position.z), Vector3.right * 0.1f);
				
				//verifica se o bloco da "trave"
				if(Physics.Raycast(new Vector3(this.transform.position.x, alturaPersonagem - 0.02f, this.transform.position.z), Vector3.right, 0.1f, this.plataformLayers)){
					//verifica se existe espaco livre para agarrar
					if(!Physics.Raycast(new Vector3(this.transform.position.x, alturaPersonagem, this.transform.position.z), Vector3.right, 0.1f, this.plataformLayers) ||
					   !Physics.Raycast(new Vector3(this.transform.position.x, alturaPersonagem + 0.1f, this.transform.position.z), Vector3.right, 0.1f, this.plataformLayers)){
						// A fall that passed maxFallHeight picks the long climb; otherwise the
						// normal one.
						if(this.plataform.fallYPostion > this.plataform.maxFallHeight){
							this.startHold(HoldType.LONG);
						}else{
							this.startHold(HoldType.NORMAL);
						}
					}
				}
			}
		}
	}
	
	protected void startHold(HoldType holdType){
		RaycastHit rc;
		float alturaPersonagem = this.gameObject.transform.position.y + this.gameObject.renderer.bounds.size.y / 2.0f;
		
		//solta o raycast para fora da borda do personagem para poder trabalhar com a diferenca de altura corretamente !
		Physics.Raycast(new Vector3(this.transform.position.x + 0.1f, alturaPersonagem + 0.3f, this.transform.position.z), Vector3.up * -1, out rc, 0.5f, this.plataformLayers);
		this.finalY = rc.point.y;
		
		this.isHolding = true;
		// Resets movement before the animation takes over.
		this.plataform.initializeMove();
		
		if(holdType == HoldType.SHORT){
			//mudea a animacao
			this.playerAnimation.playSpecialAnimation(this.shortHoldAnimation, new tk2dAnimatedSprite.AnimationCompleteDelegate(this.finishShortHold), true, true);
			//executa a transformacao do personagem
			this.transform.position = new Vector3(this.transform.position.x + 0.1f, this.transform.position.y + 0.04f, this.transform.position.z);
		}else{
			// Normal and long climbs share finishLongHold, so both end with the same 0.05 x shift.
			if(holdType == HoldType.LONG){
				//mudea a animacao
				this.playerAnimation.playSpecialAnimation(this.longHoldAnimation, new tk2dAnimatedSprite.AnimationCompleteDelegate(this.finishLongHold), true, true);
			}else{
				//mudea a animacao
				this.playerAnimation.playSpecialAnimation(this.normalHoldAnimation, new tk2dAnimatedSprite.AnimationCompleteDelegate(this.finishLongHold), true, true);
			}
			//executa a transformacao do personagem
			this.transform.position = new Vector3(this.transform.position.x + 0.04f, this.finalY - 0.05f, this.transform.position.z);
		}
	}
	
	public void finishShortHold(tk2dAnimatedSprite sprite, int animation){
		//executa o ajustes necessarios no personagem
		this.transform.position = new Vector3(this.transform.position.x, 0.13f + this.finalY, this.transform.position.z);
		//ajusta o fim da animacao !
		this.plataform.modifyCollisionFlag(CollisionFlags.Below);
		// Marks the character grounded and pushing down so the next physics step starts on the
		// ledge.
		this.plataform.modifyPlataformMoveDirection(Vector3.down);
		//finaliza a animacao
		this.playerAnimation.stopSpecialAnimation(true, true);
		// Cleared last so FixedUpdate cannot start a new climb before the position is final.
		this.isHolding = false;
	}
	
	public void finishLongHold(tk2dAnimatedSprite sprite, int animation){
		//executa o ajustes necessarios no personagem
		this.transform.position = new Vector3(this.transform.position.x + 0.05f, 0.13f + this.finalY, this.transform.position.z);
		//ajusta o fim da animacao !
		this.plataform.modifyCollisionFlag(CollisionFlags.Below);
		this.plataform.modifyPlataformMoveDirection(Vector3.down);
		//finaliza a animacao
		this.playerAnimation.stopSpecialAnimation(true, true);
		this.isHolding = false;
	}
}
