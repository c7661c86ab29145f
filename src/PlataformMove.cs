using UnityEngine;

/// <summary>
/// Runs the player to the right and jumps on a touch. The modify calls change the next step only,
/// so items call them every frame while they last.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class PlataformMove : MonoBehaviourExtends
{
	public float maxSpeed = 1.2f;
	public float acceleration = 2;
	public float jumpHeight = 0.5f;
	public float gravity = 9.8f;
	/// <summary>
	/// Landing from higher than this kills the player.
	/// </summary>
	public float maxFallHeight = 1.2f;
	/// <summary>
	/// Falling speed while sliding down a wall.
	/// </summary>
	public float slideSpeed = 0.3f;
	public bool inputEnabled = true;
	public Vector3 moveDirection;
	/// <summary>
	/// Height fallen since the highest point after leaving the ground.
	/// </summary>
	public float fallYPostion;

	protected CharacterController controller;
	protected CollisionFlags collisionFlags;
	protected float highestY;

	// Changes of the next step
	protected float addMaxSpeed, addAcceleration, addJumpHeight, addGravity, addMaxFallHeight;
	protected bool allowGravity = true;
	protected bool ignoreSlide;
	protected Vector3 addMove;
	protected bool forceFlags;
	protected CollisionFlags forcedFlags;

	public bool isGround {
		get { return (collisionFlags & CollisionFlags.Below) != 0; }
	}

	protected override void Awake()
	{
		base.Awake();
		controller = GetComponent<CharacterController>();
		initializeMove();
	}

	private void Update()
	{
		if (pause || !isEnabled) {
			return;
		}
		if (forceFlags) {
			collisionFlags = forcedFlags;
		}
		float dt = Time.deltaTime;
		float currentGravity = gravity + addGravity;
		moveDirection.x = Mathf.Min(moveDirection.x + (acceleration + addAcceleration) * dt, maxSpeed + addMaxSpeed);
		if (isGround) {
			moveDirection.y = 0;
			if (inputEnabled && touchBegan()) {
				moveDirection.y = Mathf.Sqrt(2 * currentGravity * (jumpHeight + addJumpHeight));
				MessageDispatcher.Broadcast<PlayerMessage>(new PlayerMessage("onJump"), DispatcherMode.DONT_REQUIRE_LISTENER);
			}
		}
		if (allowGravity) {
			moveDirection.y -= currentGravity * dt;
		} else {
			moveDirection.y = 0;
		}

		bool wasGround = isGround;
		collisionFlags = controller.Move(moveDirection * dt + addMove);
		if (isGround) {
			// Landing from too high kills
			if (!wasGround && fallYPostion > maxFallHeight + addMaxFallHeight && GetComponent<PlayerDeath>() != null) {
				GetComponent<PlayerDeath>().killPlayer(PlayerDeath.DeathType.FALL, transform);
			}
			moveDirection.y = 0;
			highestY = transform.position.y;
		} else {
			highestY = Mathf.Max(highestY, transform.position.y);
			if ((collisionFlags & CollisionFlags.Above) != 0 && moveDirection.y > 0) {
				moveDirection.y = 0;
			}
			// Slides down a wall slowly
			if ((collisionFlags & CollisionFlags.Sides) != 0 && !ignoreSlide && moveDirection.y < -slideSpeed) {
				moveDirection.y = -slideSpeed;
			}
		}
		fallYPostion = highestY - transform.position.y;
		if ((collisionFlags & CollisionFlags.Sides) != 0) {
			moveDirection.x = 0;
		}

		addMaxSpeed = addAcceleration = addJumpHeight = addGravity = addMaxFallHeight = 0;
		allowGravity = true;
		ignoreSlide = forceFlags = false;
		addMove = Vector3.zero;
	}

	protected bool touchBegan()
	{
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Stops the player where it is.
	/// </summary>
	public void initializeMove()
	{
		moveDirection = Vector3.zero;
		highestY = transform.position.y;
		fallYPostion = 0;
	}

	public void modifyPlataformMaxSpeed(float value)
	{
		addMaxSpeed = value;
	}

	public void modifyPlataforAcceleration(float value)
	{
		addAcceleration = value;
	}

	public void modifyPlataformJumpHeight(float value)
	{
		addJumpHeight = value;
	}

	public void modifyPlataformGravity(float value)
	{
		addGravity = value;
	}

	public void modifyPlataformMaxFallHeight(float value)
	{
		addMaxFallHeight = value;
	}

	public void modifyAllowGravity(bool value)
	{
		allowGravity = value;
	}

	/// <summary>
	/// Adds a motion to the next step.
	/// </summary>
	public void modifyPlataformMoveDirection(Vector3 value)
	{
		addMove = value;
	}

	/// <summary>
	/// The next step starts with these collision flags.
	/// </summary>
	public void modifyCollisionFlag(CollisionFlags value)
	{
		forceFlags = true;
		forcedFlags = value;
	}

	public void ignorePlataformSlide(bool value)
	{
		ignoreSlide = value;
	}
}
