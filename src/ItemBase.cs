using UnityEngine;

/// <summary>
/// Classe usada como base para a cria????o de itens para serem usados pelo jogo.
/// </summary>
public class ItemBase : MonoBehaviourExtends {

    /// <summary>
    /// Seconds the item acts on the player before destroyItem runs; Update compares accumulated
    /// time against it.
    /// </summary>
    [MultiRange(0, 20, "Tempo em que este item ira fazer efeito no jogador.")]
    public float lifeTime;

	[Compact("Posicao em que o item ser criado em relacao ao jogador para que ele possar ser utilizado usando a GUI.")]
	public Vector2 initialPosition;

	public delegate void ItemDestroyDelegate(ItemBase item);
	
	public ItemDestroyDelegate itemDestroyDelegate;

	protected bool _addToPlayer = false;
	protected Transform _target;
    protected float totalTime;

	/// <summary>
	/// Proriedade usada para verificar se o item deve ser adicionado ao player ou voltado para a pool.
	/// </summary>
	/// <value>yes: adiciona no player; no: volta para a pool</value>
	public bool addToPlayer
	{
		get{return this._addToPlayer;}
	}

	/// <summary>
	/// Define o alvo para onde o item deve ir ou onde o item que est?? sendo utilizado
	/// </summary>
	/// <value>The target.</value>
	public virtual Transform target
	{
		get{
			return this._target;
		}
		set{
			this._target = value;
		}
	}

	protected virtual void Awake()
	{
		base.Awake();
	}

    protected virtual void Update()
    {
        if (!this.pause && this.isEnabled)
        {
            // Time only builds up while unpaused and enabled, so pausing extends the item's life.
            this.totalTime += Time.deltaTime;

            if (this.totalTime > this.lifeTime)
            {
                this.destroyItem();
            }
        }
    }

    /// <summary>
    /// Destroi o item.
    /// </summary>
    public virtual void destroyItem()
    {
        // Disabled and reported to the listener before the object is destroyed, so the listener
        // sees a live item.
        this._isEnabled = false;
        if (this.itemDestroyDelegate != null)
            this.itemDestroyDelegate(this);
        Destroy(this.gameObject);
    }




}
