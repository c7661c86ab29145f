using UnityEngine;
using System.Collections;

/// <summary>
/// Script que deix a fase final diferente.
/// </summary>
public class FinalLevelEnd : MonoBehaviourExtends
{
		/// <summary>
		/// Objeto que precisa trocar de cor junto com o personagem.
		/// </summary>
		public tk2dAnimatedSprite flower;
		
		/// <summary>
		/// Prefab da explosao quando o persongem entrar no portal.
		/// </summary>
		public GameObject deathAnimation;
		
		/// <summary>
		/// Creditos.
		/// </summary>
		public GameObject credits;
		
		/// <summary>
		/// Boss.
		/// </summary>
		public BigGhostEnemy finalBoss;
		
		/// <summary>
		/// Portal da fase.
		/// </summary>
		public MonoBehaviourExtends finalLightPoint;
		
		/// <summary>
		/// Musica de fundo da musica.
		/// </summary>
		public AudioClip finalAudioClip;
		
		/// <summary>
		/// Audio source do background.
		/// </summary>
		public AudioSource backgoundAudio;
		
		/// <summary>
		/// Partical effect do final
		/// </summary>
		public ParticleSystem finalLightEffect;
		
		/// <summary>
		/// Delegate do final da fase.
		/// </summary>
		public delegate void FinishFinalLevelEnd();
		
		/// <summary>
		/// Invoked once the credits have scrolled past the top. startFinalLevel adds to it, so each
		/// call registers the callback again.
		/// </summary>
		public FinalLevelEnd.FinishFinalLevelEnd finalLevendEnd;
		
		/// <summary>
		/// Light manager.
		/// </summary>
		public LightManager lightManager;
		
		/// <summary>
		/// Player.
		/// </summary>
		protected Transform player;
		
		/// <summary>
		/// Starts the final level.
		/// </summary>
		/// <param name="target">Personagem.</param>
		/// <param name="finishLevelEnd">Delegate do final da fase.</param>
		public void startFinalLevel(Transform target, FinalLevelEnd.FinishFinalLevelEnd finishLevelEnd)
		{
				finalBoss.StartFinal();
				finalLevendEnd += finishLevelEnd;
				player = target;
				// Plain assignment replaces any previous portal handler, so entering the portal
				// runs startLightChange alone.
				finalLightPoint.onTriggerEngerDelegate = startLightChange;
				
				// Slow motion no final
				Time.timeScale = 0.5f;
				// WaitForSeconds follows timeScale, so at 0.5 each 0.05 s fade step lasts 0.1 s of
				// real time.
				StartCoroutine(audioFade());
				((PlataformMove)player.GetComponent<PlataformMove>()).inputEnabled = false;
		}
		
		/// <summary>
		/// Fade do audio de background
		/// </summary>
		private IEnumerator audioFade()
		{
				// Steps of 0.05 from full volume take about 18 iterations before reaching 0.1. The
				// volume is restored to 1 after Stop, so the next clip plays at full volume.
				while (backgoundAudio.volume > 0.1f) {
						backgoundAudio.volume -= 0.05f;
						yield return new WaitForSeconds(0.05f);
				}
				
				backgoundAudio.Stop();
				backgoundAudio.volume = 1.0f;
		}
		
		/// <summary>
		/// Portal trigger handler. It slows time further, makes the player flash, kills him, and
		/// spawns the portal effect, whose completion calls finihLightChange.
		/// </summary>
		protected void startLightChange(GameObject gameObject, Collider collider)
		{
				// Slow motion no final
				Time.timeScale = 0.3f;
				
				// Flash da tela branca
				((PlayerAnimation)player.GetComponent<PlayerAnimation>()).onLightChange(new LightMessager("onStartLightChange", LightManager.currentLightType, false));
				((PlayerAnimation)player.GetComponent<PlayerAnimation>()).tk2danimation.animationCompleteDelegate = lighChangeComplete;
				
				// O Homem morrre pelo encanto do portal.
				finalBoss.destroyEnemey(((Transform)player).gameObject);
				
				// Efeito do portal.
				ParticleSystem lightEffect = Instantiate(finalLightEffect) as ParticleSystem;
				lightEffect.transform.position = finalLightPoint.transform.position;
				lightEffect.GetComponentInChildren<LightChangeEffect>().start(null, finihLightChange);
		}
		
		/// <summary>
		/// Fim da troca de cor do personagem.
		/// </summary>
		/// <param name="sprite">Sprite que está sendo trocado.</param>
		/// <param name="animation">Animação do sprite que está sendo trocada.</param>
		private void lighChangeComplete (tk2dAnimatedSprite sprite, int animation)
		{
				// Personagem está morto..
				player.gameObject.SetActive(false);
				// Runs when the player's colour-change animation completes; the death effect is
				// spawned where the now-hidden player stood.
				GameObject _playerDeath = Instantiate(deathAnimation) as GameObject;
				_playerDeath.transform.position = player.position - Vector3.right * 0.1f;
				_playerDeath.GetComponent<DeathEnemyAnimation>().playDeath(player.position - Vector3.left);
		}
		
		/// <summary>
		/// Finihs the light change.
		/// </summary>
		protected void finihLightChange()
		{  
				// The scene switches to the dark light type before the music, time scale and
				// flower change.
				LightManager.currentLightType = LightManager.LightTypes.DARK;
				lightManager.changeObjectsLight();
				
				// Roadando o background
				backgoundAudio.clip = finalAudioClip;
				backgoundAudio.Play();
				
				// Voltando a velocidade da fase
				Time.timeScale = 1;
				
				// Faz a flor nascer
				flower.Play();
				
				// Credits scroll at normal speed because timeScale was set back to 1 above.
				StartCoroutine(startCredits());
		}
		
		/// <summary>
		/// Starts the credits depois que o personagem sumiu.
		/// </summary>
		/// <returns>The credits.</returns>
		protected IEnumerator startCredits()
		{
				GameObject _credits = Instantiate(credits) as GameObject;
				// The centre sits half the rendered height below the bottom anchor, so the credits
				// start just below the screen.
				_credits.transform.position = (Vector3)GUIUtil.getObjectPosition(credits, ScreenPosition.BottomCenter, 0, true) + Vector3.down * (_credits.renderer.bounds.size.y / 2);
						
				Vector2 gameTop = GUIUtil.getScreenPosition(ScreenPosition.TopCenter, credits.transform.position.z);
				
				// Sobe os creditos
				bool showCredits = true;
				while (showCredits) {
						// Rises 0.0075 units every 0.05 s, about 0.15 units per second.
						_credits.transform.position += Vector3.up * 0.0075f;
						
						yield return new WaitForSeconds(0.05f);
						
						// Para o credtios quando acabarem
						if ((_credits.transform.position.y - _credits.renderer.bounds.size.y / 2) > gameTop.y) {
								// Stops once the bottom edge has passed the top of the screen, so
								// the credits have fully left the view.
								showCredits = false;
						}
				}
				
				yield return new WaitForSeconds(0.05f);
				
				// End do end!
				finalLevendEnd.Invoke();
		}

}
