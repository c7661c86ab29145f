/*
 * Reports whether a current touch, optionally limited to one phase, hits the given transform with
 * a physics raycast from the main camera.
 */
using UnityEngine;

public static  class InputUtil {
	
	public static bool testTouch(Transform obj, TouchPhase? phase = null, bool multitouch = true){
		
		if(Input.touchCount > 0){
			
			// With multitouch false only touch index 0 is tested.
			for(int i=0; i < (multitouch == true ? Input.touchCount : 1);i++){
								
				Touch t = Input.GetTouch(i);
				
				if(phase != null && t.phase != ((TouchPhase)phase)){
					continue;
				}
				
				Ray ray = Camera.main.ScreenPointToRay(t.position);
				Debug.DrawRay(ray.origin,ray.direction*100,Color.yellow);
				RaycastHit hit;
				
				if(Physics.Raycast(ray,out hit)){
					
					// Only the nearest collider counts, so an object behind another one is not
					// reported.
					if(hit.transform == obj){
						return true;
					}
					
				}
				
			}
			
			return false;
			
		}
		else{
			
			return false;
			
		}
	
	}	
}
