/*
 * Holds one item prefab picked up by the player and shows its sprite on a button; pressing the
 * button spawns the item either attached to the player or placed beside it. When an attached item
 * is still alive, it is destroyed first, and its destroy callback spawns the new one. The
 * component also keeps a point total: each addPoint adds an amount that changeCurrentAddPoint can
 * shift, and a death subtracts a fixed penalty. Level-end and death messages arrive through
 * MessageDispatcher listeners, which are registered in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class PlayerItem : MonoBehaviourExtends {
	
	public tk2dButton itemButton;

	[MultiRange(0,5,"Pontos que o player irá perder quando morrer.")]
	public int lostPointsWhenDied;

	protected int _itemTimeUsed;
	
	protected tk2dSprite itemButtonSprite;
	
	protected GameObject _currentItem;
	
	/// <summary>
	/// Instance spawned by the last addNewItem; the destroy callbacks clear it.
	/// </summary>
	protected ItemBase lastItemBase;
	
	protected int _currentPoints;
	
	/// <summary>
	/// Amount added on each addPoint call; starts at 1 in Awake.
	/// </summary>
	protected int currentAddPoints;
	
	public int ItemTimeUsed{get{return _itemTimeUsed;}}
	
	public GameObject currentItem{get {return _currentItem;}}
	
	public int currentPoints{get{return _currentPoints;}}
	
	protected override void Awake(){
		base.Awake();
		
		currentAddPoints = 1;
		_itemTimeUsed = 0;
		
		MessageDispatcher.AddListener<LevelEndMessage>("onLevelEnd",onLevelEnd);
		MessageDispatcher.AddListener<PlayerMessage>("onDeath",onPlayerDeath);
		
		if(itemButton != null){
			
			itemButton.buttonPress = onItemButtonPress;
			
			itemButtonSprite = itemButton.gameObject.GetComponent<tk2dSprite>();
			
			// The button stays hidden until addItem supplies a non-empty sprite name.
			itemButton.gameObject.active = false;
			
		}
	
	}
	
	protected override void OnDestroy(){
		base.OnDestroy();
		
		MessageDispatcher.RemoveListener<LevelEndMessage>("onLevelEnd",onLevelEnd);
		MessageDispatcher.RemoveListener<PlayerMessage>("onDeath",onPlayerDeath);
		
	}
	
	public void addItem(GameObject newItem, string itemSpriteName){
		
		_currentItem = newItem;
		
		// An empty sprite name stores the item without showing the button.
		if( itemButtonSprite != null &&  itemSpriteName.Length > 0){
			
			itemButton.gameObject.active = true;

			itemButtonSprite.SetSprite(itemSpriteName.ToLower());
			
		}
		
		
	}
	
	protected void activateCurrentItem(){
		
		if(_currentItem == null) return;
		
		// Destroying the attached item first makes the new spawn wait until destroyAndAdd is
		// called back.
		if(lastItemBase && lastItemBase.addToPlayer){
			
			lastItemBase.itemDestroyDelegate = destroyAndAdd;
			lastItemBase.destroyItem();
			
		}
		else{
			
			addNewItem();
			
		}
		
	}
	
	protected void addNewItem(){
		GameObject obj = Instantiate(_currentItem) as GameObject;
		
		// A prefab without an ItemBase is still instantiated, but no use is counted and the button
		// stays visible.
		lastItemBase =  obj.GetComponent<ItemBase>();
		
		if(lastItemBase != null ){
			
			_itemTimeUsed++;
			
			itemButton.gameObject.active = false;
			
			lastItemBase.target = this.transform;
						
			
			// Attached items are parented and placed at initialPosition in the player's local
			// space; other items get a world position offset from the player and no parent.
			if(lastItemBase.addToPlayer){
				
				lastItemBase.itemDestroyDelegate = lastItemDestroy;
				
				obj.transform.parent = this.transform;
				obj.transform.localPosition = new Vector3(lastItemBase.initialPosition.x,lastItemBase.initialPosition.y,0);
				
					
			}
			else{
				
				obj.transform.position = transform.position + new Vector3(lastItemBase.initialPosition.x,lastItemBase.initialPosition.y,0);
					
			}
			
			
		}
		
	}
	
	public void lastItemDestroy(ItemBase item){
		
		lastItemBase = null;
		
	}
	
	public void destroyAndAdd(ItemBase item){
		
		lastItemBase = null;
		
		addNewItem();
		
	}

	public void setItemPoints(int points){
		_currentPoints = points;
	}
	public void addPoint(){
		
		_currentPoints+=currentAddPoints;
		
	}
	
	public void changeCurrentAddPoint(int changeAddPoint){
		
		currentAddPoints+=changeAddPoint;
		
	}
	
	public void onItemButtonPress(tk2dButton button){
		
		activateCurrentItem();
		
	}
	
	public void onLevelEnd(Message message){
				
		if(lastItemBase != null){
			
			lastItemBase.destroyItem();
				
		}
		
		isEnabled = false;
		
		// The button is moved to world position (0,0,15) rather than deactivated.
		if(itemButton != null) itemButton.transform.position = Vector3.forward * 15f;
	}
	
	protected void onPlayerDeath(Message message){
		
		if(lastItemBase != null){
			
			lastItemBase.destroyItem();
				
		}
		
		_currentItem = null;
		// Example: 3 points with a penalty of 5 gives -2, which the check below clamps to 0.
		_currentPoints -= lostPointsWhenDied;
		if(itemButton != null) itemButton.gameObject.active = false;
		
		if(_currentPoints < 0){
			_currentPoints = 0;
		}
		
	}
	
	
}
