using System.Collections;
using UnityEngine;

/// <summary>
/// The collider is made a trigger in Awake, so the player passes through it.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class PlaySpecialAnimation : MonoBehaviourExtends {
	
	public SpecialAnimation[] animations;
	public bool waitOnGround;
	public bool playMusicOnEnd;
	public AudioSource audioSource;
	
	protected IEnumerator enumerator;
	protected PlayerAnimation playerAnim;
	protected PlataformMove plataformMove;
	protected bool isPlaying;
	
	protected override void Awake () {
		base.Awake();
		//isto passa a ser um trigger
		this.GetComponent<BoxCollider>().isTrigger = true;
		//cria o enumerator
		this.enumerator = this.animations.GetEnumerator();
		
		// Only at save point 0 is the level music held back to be faded in later.
		if(this.playMusicOnEnd && SaveAndLoadUtil.getCurrentSavePoint() == 0){
			this.audioSource.Stop();
		}
	}
	
	protected void OnTriggerEnter(Collider collider) {
		// Ignores new entries while a sequence is running.
		if(this.isPlaying){
			return;
		}
		//procura como componente do jogador
		this.playerAnim = collider.gameObject.GetComponent<PlayerAnimation>();
		//verifica se o objeto e o player
		if(this.playerAnim != null){
			//carrega os dados do plataform move
			this.plataformMove = collider.gameObject.GetComponent<PlataformMove>();
			this.isPlaying = true;
			
			//inicia as animacoes
			StartCoroutine(this.waitPlayerOnGround());
		}
	}
	
	private IEnumerator waitPlayerOnGround(){
		if(this.waitOnGround){
			//espera o jogador estar no chao !
			while(!this.plataformMove.isGround){
				yield return new WaitForEndOfFrame();
			}
		}
		
		// An empty array starts nothing, and animationEnd never runs, so the object stays.
		if(this.enumerator.MoveNext()){
			SpecialAnimation anim = this.enumerator.Current as SpecialAnimation;
			anim.startAnimation(this.playerAnim, new SpecialAnimation.FinishSpecialAnimation(this.animationEnd));
		}
		StopCoroutine("waitPlayerOnGround");
	}
	
	protected void animationEnd(){
		//se tem mais uma sem liberadno executa mais uma
		if(this.enumerator.MoveNext()){
			SpecialAnimation anim = this.enumerator.Current as SpecialAnimation;
			anim.startAnimation(this.playerAnim, new SpecialAnimation.FinishSpecialAnimation(this.animationEnd));
			//verifica se a ultima animacao esta setada pra tocar musica no fim e se esta no checkpoint 0
		}else if(this.playMusicOnEnd && SaveAndLoadUtil.getCurrentSavePoint() == 0){
			//verifica se as musicas estao habilitadas
			if(SaveAndLoadUtil.getAudioEnabled()){
				//inicia a musica em fade
				StartCoroutine(this.audioFade());
			}
		}else{
			//destroi o objeto
			Object.Destroy(this.gameObject);
		}
	}
	
	private IEnumerator audioFade(){
		//inicia a musica com volume zero
		this.audioSource.volume = 0;
		this.audioSource.Play();
		//fica executando o fade
		while(this.audioSource.volume < 1){
			//executa o aumendo do volume
			this.audioSource.volume += 0.05f;
			//espera um pouco
			yield return new WaitForSeconds(0.05f);
		}
		//destroi o objeto !
		Object.Destroy(this.gameObject);
	}
	
	public override void onPause (PauseMessage pauseMessanger) {
		base.onPause(pauseMessanger);
		//se o jogador ja entrou
		if(this.playerAnim != null){
			// Pause and resume the player's sprite animation along with the game.
			if(this.pause){
				this.playerAnim.tk2danimation.Pause();
			}else{
				this.playerAnim.tk2danimation.Resume();
			}
		}
	}
}
