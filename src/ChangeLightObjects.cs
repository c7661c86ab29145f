using UnityEngine;

/// <summary>
/// An object whose sprite follows the light type.
/// </summary>
[RequireComponent(typeof(tk2dSprite))]
public class ChangeLightObjects : MonoBehaviour
{
	public string lightSpriteName;
	public string darkSpriteName;

	public void changeTexture(LightManager.LightTypes lightType)
	{
		GetComponent<tk2dSprite>().SetSprite(lightType == LightManager.LightTypes.LIGHT ? lightSpriteName : darkSpriteName);
	}
}
