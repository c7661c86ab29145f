/*
 * Keeps one light state in a static field and flips it each time a light point reports a hit. On
 * each flip, the enemy manager is updated and a start message is broadcast straight away. An
 * effect is spawned at the hit point, and retexturing the objects and the finish message wait
 * until that effect calls back. Save stores the flip count and the state, and load applies a
 * changed state at once without an effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightManager : SalvableMonoBehaviour
{
	protected const string CHANGE_LIGHT = "change_lightTimes";
	protected const string CURRENT_LIGHT = "current_light";

	public enum LightTypes
	{
		LIGHT,
		DARK
	}

	public EnemyManager enemyManager;
	public List<ChangeLightObjects> changeLightObjects;
	public List<Transform> lightPoints;
	public ParticleSystem lightChangeEffect;

	public LightTypes initialLightType;
	protected int _changeLightTimes;

	/// <summary>
	/// Static, so every instance and any other code reading it share one value.
	/// </summary>
	public static LightTypes currentLightType;

	public int changeLightTimes { get { return _changeLightTimes;} }

	protected override void Awake ()
	{
		base.Awake();
		_changeLightTimes = 0;
		foreach(Transform lPoint in lightPoints)
		{
			lPoint.GetComponent<LightPoint>().targetHitDelegate = targetHitLight;
		}
		currentLightType = initialLightType;
		changeObjectsLight();
		enemyManager.changeLightType(currentLightType);
	}

	/// <summary>
	/// Example: from LIGHT the state becomes DARK and the count goes from 0 to 1, while objects
	/// keep their old textures until changeEffectFinish runs.
	/// </summary>
	public void targetHitLight(Transform lightPoint, Transform target)
	{
		if(currentLightType == LightTypes.LIGHT)
			currentLightType = LightTypes.DARK;
		else
			currentLightType = LightTypes.LIGHT;

		ParticleSystem particleEffect = Instantiate(lightChangeEffect) as ParticleSystem;
		particleEffect.transform.position = lightPoint.position;
		particleEffect.GetComponentInChildren<LightChangeEffect>().start(enemyManager, changeEffectFinish);
		if(!SaveAndLoadUtil.getAudioEnabled())
		{
			particleEffect.GetComponentInChildren<AudioSource>().Stop();
		}
		enemyManager.changeLightType(currentLightType);

		MessageDispatcher.Broadcast <LightMessager> (new LightMessager("onStartLightChange", currentLightType, false), DispatcherMode.DONT_REQUIRE_LISTENER);

		_changeLightTimes++;
	}

	protected void changeEffectFinish()
	{
		changeObjectsLight();
		MessageDispatcher.Broadcast <LightMessager> (new LightMessager("onFinishLightChange", currentLightType, false), DispatcherMode.DONT_REQUIRE_LISTENER);
	}

	public void changeObjectsLight()
	{
		foreach(ChangeLightObjects changeLightObject in changeLightObjects)
		{
			changeLightObject.changeTexture(currentLightType);
		}
	}

	public override void save (int save)
	{
		PlayerPrefs.SetInt (CHANGE_LIGHT, changeLightTimes);
		PlayerPrefs.SetInt(CURRENT_LIGHT, (int)currentLightType);
		base.save (save);
	}

	public override void load (int save)
	{
		_changeLightTimes = PlayerPrefs.GetInt (CHANGE_LIGHT);
		// A missing key gives 0 for the count and initialLightType for the state. The stored int
		// maps back through the enum, with LIGHT as 0 and DARK as 1.
		LightTypes loadLight = (LightTypes)System.Enum.ToObject (typeof(LightTypes) ,PlayerPrefs.GetInt (CURRENT_LIGHT, (int)initialLightType));
		// Only when the state differs does load retexture at once and broadcast the start message
		// with its flag set to true, with no effect and no finish message.
		if(loadLight != currentLightType)
		{
			currentLightType = loadLight;
			changeObjectsLight();
			enemyManager.changeLightType(currentLightType);
			MessageDispatcher.Broadcast <LightMessager> (new LightMessager("onStartLightChange", currentLightType, true), DispatcherMode.DONT_REQUIRE_LISTENER);
		}
	}
}
