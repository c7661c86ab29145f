using System;
using UnityEngine;

[Serializable()]
public class SpecialAnimation {
	public delegate void FinishSpecialAnimation();
	
	public string animationName;
	//delta
	[Compact("Posicao que sera alterada do alvo.")]
    public Vector2 initialPosition;
	/// <summary>
	/// When true, the player's movement is held during the animation.
	/// </summary>
	public bool stopMove = true;
	
	public FinishSpecialAnimation finishSpecialAnimation;
	
	protected PlayerAnimation animation;
	
	public void startAnimation(PlayerAnimation animation, FinishSpecialAnimation finishDelegate){
		//monta a heranca
		this.animation = animation;
		// Only the delegate of this start is called at its end.
		this.finishSpecialAnimation = finishDelegate;
		//muda a posicao caso a inicial seja diferente de zero
		if(this.initialPosition != Vector2.zero){
			this.animation.transform.position += new Vector3(this.initialPosition.x, this.initialPosition.y, 0); 
		}
		//inicia a animacao
		this.animation.playSpecialAnimation(this.animationName, new tk2dAnimatedSprite.AnimationCompleteDelegate(this.animationEnd), true, this.stopMove);
	}

	protected void animationEnd(tk2dAnimatedSprite sprite, int animationID){
		//muda a posicao a posicao dever ser alterada a partir daqui para nao fazer um atraso !
		this.animation.gameObject.transform.position += new Vector3(this.animation.tk2danimation.GetBounds().center.x, 0, 0); 
		//finaliza a animacao
		this.animation.stopSpecialAnimation(true, true);
		this.finishSpecialAnimation();
	}
}
