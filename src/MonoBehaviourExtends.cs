using UnityEngine;

/// <summary>
/// Base of the game's scripts: pause and enable state, and a trigger delegate for objects that only
/// report what enters them.
/// </summary>
public class MonoBehaviourExtends : MonoBehaviour
{
	public delegate void TriggerEnterDelegate(GameObject gameObject, Collider collider);

	/// <summary>
	/// Called with this object and the collider that entered it.
	/// </summary>
	public TriggerEnterDelegate onTriggerEngerDelegate;

	protected bool _pause;
	protected bool _isEnabled = true;

	public bool pause { get { return _pause; } }

	public virtual bool isEnabled {
		get { return _isEnabled; }
		set { _isEnabled = value; }
	}

	protected virtual void Awake()
	{
		MessageDispatcher.AddListener<PauseMessage>("onPauseChanged", onPause);
	}

	protected virtual void OnDestroy()
	{
		MessageDispatcher.RemoveListener<PauseMessage>("onPauseChanged", onPause);
	}

	public virtual void onPause(PauseMessage pauseMessanger)
	{
		_pause = pauseMessanger.pause;
	}

	private void OnTriggerEnter(Collider collider)
	{
		if (onTriggerEngerDelegate != null) {
			onTriggerEngerDelegate(gameObject, collider);
		}
	}
}
