using UnityEngine;

/// <summary>
/// Classe bAse de um inimigo, define um comportamento basico de colisao com o alvo, destruicao do inimigo, atribuicao de alvo de colisao e de spawn.
/// </summary>
public abstract class EnemyBase : SalvableMonoBehaviour
{
	// Layers de colisao de inimigos
	public const int NORMAL_ENEMY_LAYER = 8;
	public const int COLLIDER_ENEMY_LAYER = 9;

	public const int BLOCKS_LAYER = 10;
	public const int BOSS_LAYER = 16;

	public const string CAN_START = "can_start_enemy";

	public bool startWhenCollide;
	[MultiRange(0, 10, "Tempo em segundos que o inimigo ira esperar ate iniciar depois que colidir se a opcao startWhenCollide estiver habilitada.")]
	public float startBeforeCollide;
	public int[] ignoreColliderLayers;
	public Transform _target;

	public PlayerDeath.DeathType deathType;
	public bool canBeKill = true;

	public TargetHitDeletage targetHitDelegate;
	public EnemyDestroyDeletage enemyDestoyDelegate;

	protected bool targetCollide;
	protected float firstCollideTime;
	protected bool _canStartEnemy;

	public virtual Transform target
	{
		get { return _target; }
		set { 
			_target = value;
			if(transform.childCount > 0){
				// GetComponentInChildren returns the first match only, so with several children
				// just one EnemyCollideTarget receives the target.
				GetComponentInChildren<EnemyCollideTarget>().target = value; // Atribui o novo alvo ao filho
			}
		}
	}
	
	public override bool isEnabled{
		get { return _isEnabled; }
		set { 
			_isEnabled = value;
			if(transform.childCount > 0){
				GetComponentInChildren<EnemyCollideTarget>().isEnabled = value; // Atualiza o estado do filho
			}
		}
	}

	/// <summary>
	/// Pega o estado do inimigo que se forcar iniciar quando colidir for definido, casp a opcao nao esteja ativa ele continua a ser true
	/// </summary>
	/// <value><c>true</c> if can start enemy; otherwise, <c>false</c>.</value>
	public bool canStartEnemy{
		get{
			return _canStartEnemy;
		}
	}

	protected virtual void Awake(){
		salvableName = name;
		if(gameObject.transform.childCount > 0){
			// At this point the target is the serialized _target, so an unset inspector field
			// leaves the child with no target.
			gameObject.GetComponentInChildren<EnemyCollideTarget>().target = target;
		}

	}

	protected void Start(){
		// IgnoreLayerCollision is global to the physics settings, so this affects every object on
		// this enemy's layer, not just this one.
		foreach(int layer in ignoreColliderLayers){
			Physics.IgnoreLayerCollision(gameObject.layer, layer); // Ignora as colisoes de alvos definidas nas layerMask
		}
	}

	/// <summary>
	/// Chamado qundo um inimigo for spawnado
	/// </summary>
	public virtual void OnSpawned(){
		_isEnabled = true;
		_pause = false;
		if(startWhenCollide && !targetCollide){ // Se o inimigo verificar quando colide com o alvo e nao existir uma colisao de alvo
			firstCollideTime = 0;
			_canStartEnemy = false;
		}
		else{
			_canStartEnemy = true;
		}
		MessageDispatcher.AddListener<PauseMessage>("onPauseChanged", onPause);
	}

	public virtual void OnDespawned(){
		_isEnabled = false;
		if(!_canStartEnemy && targetCollide){ // Despawned during its wait: gives back the collision it ignored
			Physics.IgnoreLayerCollision(gameObject.layer, 14, false);
		}
		targetCollide = false;
		// The listener added in OnSpawned must be removed here, or pooled enemies would register
		// it again on every spawn.
		MessageDispatcher.RemoveListener<PauseMessage>("onPauseChanged", onPause);
	}

	public virtual void LateUpdate(){
		// Enemies with startWhenCollide stay inert after the first hit until startBeforeCollide
		// seconds pass; only then is collision with layer 14 restored. Example: first hit at 12.0
		// s with a wait of 3 means the enemy arms after 15.0 s.
		if(!_canStartEnemy && targetCollide && Time.time - firstCollideTime > startBeforeCollide){ 
			Physics.IgnoreLayerCollision(gameObject.layer, 14, false);
			_canStartEnemy = true;
		}
	}

	/// <summary>
	/// Quando um alvo colidir so executa o comportamento de colisao e delegates caso o inimigo esteja habilitado ou nao tem a opcao de iniciar quando colidir
	/// </summary>
	public virtual void targetCollision(){
		if(!isEnabled) return; // Caso o inimigo esteja desabilitado nao notifiva colisao
		if(targetHitDelegate != null) {
			targetHitDelegate(this, target); // Notifica listeners do delegate de colisao
		}

		// The hit delegate fires on every enabled contact, but the player is only killed once the
		// enemy has started.
		if(!startWhenCollide || _canStartEnemy){ // Caso a opcao de some quando colide esteja desabilitada ou caso a opcao de colisao esteja habilitada mas ja tenha colidido
			PlayerDeath death = target.GetComponent<PlayerDeath>();
			// The enemy message goes out only when killPlayer reports that it took a life.
			if(death != null && death.killPlayer(deathType, transform)){
				MessageDispatcher.Broadcast<EnemyMessage>(new EnemyMessage("onTargetCollider", this), DispatcherMode.DONT_REQUIRE_LISTENER); // Caso o inimigo tenha conseguido tirar uma vida
			}
		}

		targetCollide = true;
		// firstCollideTime of zero marks "no collision yet"; OnSpawned resets it only when
		// startWhenCollide is set and no collision has been recorded, so later hits never restart
		// the wait.
		if(firstCollideTime == 0){ 
			firstCollideTime = Time.time;
			// Only an enemy that waits ignores the layer; with a zero wait LateUpdate would arm it on
			// the next frame anyway.
			if(startWhenCollide && startBeforeCollide != 0){
				// The ignore is set between whole layers, so every object on this enemy's layer
				// stops colliding with layer 14 until LateUpdate or OnDespawned turns it back on.
				Physics.IgnoreLayerCollision(gameObject.layer, 14); // Ignora colisoes do alvo quando o mesmo colidir
			}
		}
	}

	/// <summary>
	/// Quando um alvo destruir o inimigo, caso o inimigo possa ser morto
	/// </summary>
	public void destroyEnemey(GameObject destroyObject){
        // Enemies that cannot be killed skip both the delegate and the destroy broadcast.
        if(!canBeKill) return;
		isEnabled = false;

		if(enemyDestoyDelegate != null){ 
			enemyDestoyDelegate(this, destroyObject); // Notifica listeners que o inimigo foi destruido
		}
		MessageDispatcher.Broadcast<EnemyMessage>(new EnemyMessage("onDestroyCall", this), DispatcherMode.DONT_REQUIRE_LISTENER);
	}

	/// <summary>
	/// Qual é o melhor save point que já foi passado por esse inimigo (indicador)
	/// </summary>
	public virtual int currentSavePoint(){
		// -1 means no save point has been passed.
		return -1;
	}

    // Delegates
    public delegate void EnemyDestroyDeletage(EnemyBase enemey, GameObject destroyObject);

    public delegate void TargetHitDeletage(EnemyBase enemey, Transform target);
}
