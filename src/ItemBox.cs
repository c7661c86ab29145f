using UnityEngine;

/// <summary>
/// A box that gives its item to the player who touches it.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class ItemBox : MonoBehaviourExtends
{
	public ItensProvider.Itens item;
	public GameObject itemPrefab;

	private void OnTriggerEnter(Collider collider)
	{
		PlayerItem playerItem = collider.gameObject.GetComponent<PlayerItem>();
		if (playerItem != null) {
			playerItem.addItem(itemPrefab, ItensProvider.getItemName(item));
			Destroy(gameObject);
		}
	}
}
