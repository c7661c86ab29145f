using UnityEngine;

/// <summary>
/// An enemy that walks on the platforms and falls where there is no ground.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class PlataformEnemy : EnemyBase
{
	/// <summary>
	/// Walking speed; a negative one walks left unless the enemy seeks its target.
	/// </summary>
	public float speed = 0.5f;
	public float gravity = 9.8f;
	public bool targetSeeker;

	protected CharacterController controller;
	protected float fallSpeed;
	protected bool _isGround;

	public bool isGround {
		get { return _isGround; }
	}

	protected override void Awake()
	{
		base.Awake();
		controller = GetComponent<CharacterController>();
	}

	private void Update()
	{
		if (pause || !isEnabled) {
			return;
		}
		float direction = targetSeeker && target != null ? Mathf.Sign(target.position.x - transform.position.x) : Mathf.Sign(speed);
		fallSpeed -= gravity * Time.deltaTime;
		CollisionFlags flags = controller.Move(new Vector3(direction * Mathf.Abs(speed), fallSpeed, 0) * Time.deltaTime);
		_isGround = (flags & CollisionFlags.Below) != 0;
		if (_isGround) {
			fallSpeed = 0;
		}
	}
}
