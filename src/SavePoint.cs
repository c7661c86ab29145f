/*
 * A trigger volume that calls saveItemDelegate with itself when a collider carrying a
 * PlataformMove component enters it.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class SavePoint : MonoBehaviour {
	
	public delegate void SaveItemDeletage(SavePoint savePoint);
	
	public int saveNumber;
	
	public SaveItemDeletage saveItemDelegate;
	
	private void Awake(){
		
		// Making it a trigger is what lets OnTriggerEnter fire instead of a collision.
		GetComponent<BoxCollider>().isTrigger = true;
		
	}
	
	private void OnTriggerEnter(Collider collider){
		
		if(collider.gameObject.GetComponent<PlataformMove>()){
			
			if(saveItemDelegate != null){
				saveItemDelegate(this);
			}
			
		}
		
	}
	
	
}
