using UnityEngine;

/// <summary>
/// Child of an enemy: tells the enemy when its target enters this collider.
/// </summary>
public class EnemyCollideTarget : MonoBehaviourExtends
{
	public Transform target;

	private void OnTriggerEnter(Collider collider)
	{
		if (target != null && collider.transform == target) {
			transform.parent.GetComponent<EnemyBase>().targetCollision();
		}
	}
}
