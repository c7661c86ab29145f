/*
 * Stores a save number in PlayerPrefs under the GameObject name captured in Awake;
 * currentSavePoint returns -1 when nothing is stored.
 */
using UnityEngine;

public class SalvableMonoBehaviour : MonoBehaviourExtends,ISalvable {

	protected string salvableName;
	
	protected override void Awake(){
		
		base.Awake();
		
		salvableName = name;
		
	}
	public virtual void save(int save){
		
		PlayerPrefs.SetInt(salvableName, save);
		
	}
	public virtual void load(int save){
		
	}
	public virtual int currentSavePoint(){
		
		
		return PlayerPrefs.GetInt(salvableName,-1);
	}

}
