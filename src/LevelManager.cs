using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Joins the parts of a level: its save points, the respawn after a death, and the level's end.
/// </summary>
public class LevelManager : MonoBehaviourExtends
{
	public Transform player;
	public List<SavePoint> savePoints;
	/// <summary>
	/// Trigger that ends the level when the player enters it.
	/// </summary>
	public MonoBehaviourExtends levelEnd;
	/// <summary>
	/// The final level's end; empty on the other levels.
	/// </summary>
	public FinalLevelEnd finalLevelEnd;
	/// <summary>
	/// Points that each star needs, lowest first.
	/// </summary>
	public int[] starPoints;
	/// <summary>
	/// The scene that follows this level.
	/// </summary>
	public int nextLevel;

	protected Vector3 startPosition;
	protected PlayerItem playerItem;
	protected bool levelEnded;

	protected override void Awake()
	{
		base.Awake();
		startPosition = player.position;
		playerItem = player.GetComponent<PlayerItem>();
		foreach (SavePoint savePoint in savePoints) {
			savePoint.saveItemDelegate = onSavePoint;
		}
		levelEnd.onTriggerEngerDelegate = onLevelEnd;
		MessageDispatcher.AddListener<PlayerMessage>("onDeath", onPlayerDeath);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		MessageDispatcher.RemoveListener<PlayerMessage>("onDeath", onPlayerDeath);
	}

	/// <summary>
	/// Starts at the saved save point, or saves the level's initial state as save point 0.
	/// </summary>
	private void Start()
	{
		playerItem.setItemPoints(SaveAndLoadUtil.getCurrentPoints());
		int savePoint = SaveAndLoadUtil.getCurrentSavePoint();
		if (savePoint > 0) {
			player.position = savePointPosition(savePoint);
			salvables(false, savePoint);
		} else {
			salvables(true, 0);
		}
	}

	public void onSavePoint(SavePoint savePoint)
	{
		if (savePoint.saveNumber <= SaveAndLoadUtil.getCurrentSavePoint()) {
			return;
		}
		SaveAndLoadUtil.setCurrentSavePoint(savePoint.saveNumber);
		SaveAndLoadUtil.setCurrentPoints(playerItem.currentPoints);
		salvables(true, savePoint.saveNumber);
	}

	protected void onPlayerDeath(Message message)
	{
		int savePoint = SaveAndLoadUtil.getCurrentSavePoint();
		player.position = savePointPosition(savePoint);
		player.GetComponent<PlayerAnimation>().stopSpecialAnimation(true, true);
		salvables(false, savePoint);
	}

	protected void onLevelEnd(GameObject trigger, Collider collider)
	{
		if (levelEnded || collider.transform != player) {
			return;
		}
		levelEnded = true;
		if (finalLevelEnd != null) {
			finalLevelEnd.startFinalLevel(player, finishGame);
			return;
		}
		MessageDispatcher.Broadcast<LevelEndMessage>(new LevelEndMessage("onLevelEnd"), DispatcherMode.DONT_REQUIRE_LISTENER);
		saveLevel();
		SaveAndLoadUtil.setCurrentLevel(nextLevel);
		Application.LoadLevel(nextLevel);
	}

	/// <summary>
	/// After the final level's credits: the game is complete.
	/// </summary>
	public void finishGame()
	{
		saveLevel();
		SaveAndLoadUtil.setGameComplet(true);
		Application.LoadLevel(nextLevel);
	}

	/// <summary>
	/// Keeps the level's points and stars, and starts the next one from nothing.
	/// </summary>
	protected void saveLevel()
	{
		int level = SaveAndLoadUtil.getCurrentLevel();
		int points = playerItem.currentPoints;
		int stars = 0;
		foreach (int needed in starPoints) {
			if (points >= needed) {
				stars++;
			}
		}
		SaveAndLoadUtil.setLevelPoints(level, points);
		SaveAndLoadUtil.setLevelStarts(level, stars);
		SaveAndLoadUtil.setCurrentSavePoint(0);
		SaveAndLoadUtil.setCurrentPoints(0);
	}

	protected Vector3 savePointPosition(int saveNumber)
	{
		foreach (SavePoint savePoint in savePoints) {
			if (savePoint.saveNumber == saveNumber) {
				return savePoint.transform.position;
			}
		}
		return startPosition;
	}

	/// <summary>
	/// Saves or loads every salvable object of the scene.
	/// </summary>
	protected void salvables(bool save, int savePoint)
	{
		foreach (ISalvable salvable in FindObjectsOfType<SalvableMonoBehaviour>()) {
			if (save) {
				salvable.save(savePoint);
			} else {
				salvable.load(savePoint);
			}
		}
	}
}
