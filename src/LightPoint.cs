using UnityEngine;

/// <summary>
/// A point that changes the light when the player enters it.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class LightPoint : MonoBehaviour
{
	public delegate void TargetHitDelegate(Transform lightPoint, Transform target);

	public TargetHitDelegate targetHitDelegate;

	private void OnTriggerEnter(Collider collider)
	{
		if (targetHitDelegate != null && collider.GetComponent<PlataformMove>() != null) {
			targetHitDelegate(transform, collider.transform);
		}
	}
}
