using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Classe que controla o desmembramento do level em pontos de inimigos.
/// </summary>
public class EnemyManager : MonoBehaviourExtends
{
    // Nomes das pools utilizadas para os inimigos, suas animacoes de destruicao e suas balas
    public const string ENEMIES_POOL = "Enemies";//Pool de inimigos
    public const string ENEMIES_DEATH_POOL = "EnemiesDeath"; // Pool das animacoes de destruicao dos inimigos
    public const string ENEMIES_BULLET_POOL = "EnemiesBullet"; // Pool de balas de inimigos

    public List<EnemyPoint> enemyPoints; // Pontos de sistema de inimigos.
    public Transform target; // Alvo dos pontos de spawn de inimigos, qual o personagem que atravessara o level
    [MultiRange(0, 10, "Posicao depois da borda direita da tela em que os pontos de inimigos irão ser iniciado")]
    public float startRightPoints; // Posicao na tela em que os pontos de inimigos irão ser iniciados, quando o alvo chegar.
    protected LightManager.LightTypes currentLightType; // tipo da luz atual
    protected Vector3 viewSize; // Tamanho da tela

    private void Awake()
    {
        base.Awake();
        // Pegas o tamanho na tela e cria as pool de inimigos
        viewSize = GUIUtil.getScreenSize(target.position.z); // Pega o tamanho da tela de uma posicao do mundo
		foreach(EnemyPoint enemyPoint in enemyPoints){ // Inicializa os pontos de spawn
			// Every point starts stopped, and Update decides which to run from the target's
			// position.
			enemyPoint.StopPoint();
			enemyPoint.target = target;
			enemyPoint.viewSize = viewSize;
			// currentLightType still holds its default value here; later changes arrive through
			// changeLightType.
			enemyPoint.currentLightType = currentLightType;
		}

		MessageDispatcher.AddListener<LevelEndMessage>("onLevelEnd", onLevelEnd);
		MessageDispatcher.AddListener<PlayerMessage>("onDeath", onPlayerDeath);
		PoolManager.Pools.Create(ENEMIES_POOL);
		PoolManager.Pools.Create(ENEMIES_DEATH_POOL);
		PoolManager.Pools.Create(ENEMIES_BULLET_POOL); 
	}

	private void OnDestroy()
	{
		MessageDispatcher.RemoveListener<LevelEndMessage>("onLevelEnd", onLevelEnd);
		MessageDispatcher.RemoveListener<PlayerMessage>("onDeath", onPlayerDeath);
		// This destroys every pool, including those created by other components.
		PoolManager.Pools.DestroyAll();
	}

	private void Update()
    {
        if (!pause && isEnabled) { // Caso o jogo nao esteja parado, manipula as inicializacoes dos pontos de acordo com a posicao e alvo
            foreach (EnemyPoint point in enemyPoints)
            {
                // A point behind the left edge by half the view width is stopped; the isRuning
                // check keeps StopPoint from being called every frame.
                if (point.transform.position.x < target.transform.position.x - viewSize.x / 2 && point.isRuning)// Caso a posicao do ponto esteja na esquerda da tela o inimigo é desligado
                    point.StopPoint();
                else if (point.transform.position.x >= target.transform.position.x - viewSize.x / 2 && point.transform.position.x < target.transform.position.x + viewSize.x / 2 + startRightPoints && !point.isRuning) // Caso a posicao do ponto esteja a direita, coerente com o valor de seguranca o inimigo é iniciado.
                    point.StartPoint();
            }
        }
    }

    // Destroi um inimigo em um dos pontos, chama os delegates de destroy caso callEnemyDestroy = true, chama o death no destroyEnemy.
    public bool destroyEnemy(GameObject enemy, GameObject destroyEnemy, bool callEnemyDestroy = true){
		foreach (EnemyPoint enemyPoint in enemyPoints) {
			// The search stops at the first point that owns the enemy; false means no point held
			// it.
			if(enemyPoint.destroyEnemy(enemy, destroyEnemy, callEnemyDestroy)){
                return true;
            }
		}
        return false;
    }

	// Destroi todos os inimigos nos pontos, chama os delegates de destroy caso callEnemyDestroy = true, chama o death no destroyEnemy.
	public void destroyAllEnemies(GameObject destroyEnemy, bool callEnemyDestroy = true){
		foreach (EnemyPoint enemyPoint in enemyPoints) {
			enemyPoint.destroyAllEnemies(destroyEnemy, callEnemyDestroy);
		}
	}

    // Modifica o estado da luz, propagando para todos os spawners
    public void changeLightType(LightManager.LightTypes lightType)
    {
        // Points are only updated when the light type actually changes.
        if (currentLightType == lightType) return;
        currentLightType = lightType;
        foreach (EnemyPoint enemyPoint in enemyPoints)
        {
            enemyPoint.currentLightType = currentLightType;
        }
    }

	public void onLevelEnd(Message message){ // Quando o level terminar desativa esse componente e destroi todos os inimigos sem animacao
		isEnabled = false;
		// Passing false clears enemies without the destroy delegates, so no destroy reactions run
		// at level end.
		destroyAllEnemies(target.gameObject, false); // Nao chama o destroy delegate
	}

	protected void onPlayerDeath(Message message){
		// Unlike level end, the manager stays enabled, so points keep spawning after the player
		// respawns.
		destroyAllEnemies(target.gameObject, false);
	}
}
