/*
 * Plays whole levels to check save points, respawns, starting from saved state, pause, the level
 * end and the final level. Saved state goes through PlayerPrefs keys such as current_save_point
 * and current_light, which a test either seeds through Start or reads back after the game writes
 * them. Kill forces an enemy death and waits until the respawned player runs again.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	static LightManager.LightTypes Light { get { return LightManager.currentLightType; } }

	void Kill()
	{
		// The assert requires the death to be accepted, since a protected player gets false back.
		Assert.True(Get<PlayerDeath>("player").killPlayer(PlayerDeath.DeathType.ENEMY, null));
		WaitUntil(() => Clip("player") == "run");
	}

	[Fact]
	public void SavePointRecordsTheRunAndADeathRespawnsThereRestoringIt()
	{
		Start(1);
		PlaceAt(2.7f);
		// Running from 2.7 past 3.8 collects the 3 points that the save point later stores.
		WaitUntil(() => Player.position.x > 3.8f);
		PlaceAt(18);
		WaitUntil(() => Light == LightManager.LightTypes.DARK);
		PlaceAt(24);
		// Save point 2 stores the points and the current light, which is DARK after the trip to
		// 18.
		WaitUntil(() => PlayerPrefs.GetInt("current_save_point") == 2);
		Assert.Equal(3, PlayerPrefs.GetInt("current_points"));
		Assert.Equal((int)LightManager.LightTypes.DARK, PlayerPrefs.GetInt("current_light"));
		PlaceAt(18);
		WaitUntil(() => Light == LightManager.LightTypes.LIGHT);
		// The light is switched back to LIGHT before the death, so the respawn must restore DARK
		// from the save, along with the dark tree sprite.
		Kill();
		Assert.Equal(24.5f, Player.position.x, 1);
		Assert.Equal(LightManager.LightTypes.DARK, Light);
		Assert.Equal("tree_dark", Get<tk2dSprite>("tree1").spriteName);
		// The points come back as 1: the saved 3 less 2, the same drop a death causes in
		// PlayTests.
		Assert.Equal(1, Get<PlayerItem>("player").currentPoints);
	}

	[Fact]
	public void RespawnBeforeTheFirstSavePointRestoresTheLevelsStart()
	{
		Start(1);
		PlaceAt(18);
		WaitUntil(() => Light == LightManager.LightTypes.DARK);
		Kill();
		// With no save point reached, the player respawns at the level start, x 0.5, and the light
		// resets to LIGHT.
		Assert.Equal(0.5f, Player.position.x, 1);
		Assert.Equal(LightManager.LightTypes.LIGHT, Light);
	}

	[Fact]
	public void LevelStartsAtTheSavedSavePointWithItsState()
	{
		// The prefs are seeded for level 2 at save point 1 with 2 points and current_light 1,
		// which the test expects to read back as DARK at x 8.
		Start(2, "current_level", 2, "current_save_point", 1, "current_points", 2, "lightManager", 1, "current_light", 1);
		game.Wait(0.1f);
		Assert.Equal(8, Player.position.x, 1);
		Assert.Equal(2, Get<PlayerItem>("player").currentPoints);
		Assert.Equal(LightManager.LightTypes.DARK, Light);
	}

	[Fact]
	public void PauseHoldsThePlayersSpecialAnimationUntilResumed()
	{
		Start(1);
		PlaceAt(1.2f);
		// Pausing during the look animation freezes both the sprite and the player's position for
		// 1 s. Resuming lets the player reach run within 1.5 s.
		WaitUntil(() => Clip("player") == "look");
		game.Run("tap pause");
		Assert.True(Get<tk2dAnimatedSprite>("player").Paused);
		float x = Player.position.x;
		game.Wait(1);
		Assert.Equal("look", Clip("player"));
		Assert.Equal(x, Player.position.x);
		game.Run("tap pause");
		WaitUntil(() => Clip("player") == "run", 1.5f);
	}

	[Fact]
	public void PauseStopsEnemiesItemsAndTheLightEffectUntilResumed()
	{
		Start(1);
		PlaceAt(7.7f);
		Get<PlayerDeath>("player").protectedPlayer();
		// The item lives 1 s. It survives 1.5 s of pause and is destroyed within 1.5 s of
		// resuming.
		GameObject item = UseItem("invincibleBox", 1);
		game.Run("tap pause");
		Assert.True(Get<PlayerItem>("player").pause);
		Transform walker = Obj("walker(Clone)").transform;
		Vector3 walkerAt = walker.position, playerAt = Player.position;
		game.Wait(1.5f);
		Assert.Equal(walkerAt, walker.position);
		Assert.Equal(playerAt, Player.position);
		// Unity objects convert to false once destroyed, so this checks that the item still
		// exists.
		Assert.True(item);
		game.Run("tap pause");
		WaitUntil(() => !item, 1.5f);
		PlaceAt(18);
		WaitUntil(() => Light == LightManager.LightTypes.DARK);
		game.Run("tap pause");
		game.Wait(1.5f);
		// While paused, the light effect leaves the tree light for 1.5 s. After resuming, it turns
		// the tree dark within 1.5 s.
		Assert.Equal("tree_light", Get<tk2dSprite>("tree1").spriteName);
		game.Run("tap pause");
		WaitUntil(() => Get<tk2dSprite>("tree1").spriteName == "tree_dark", 1.5f);
	}

	[Fact]
	public void LevelEndClearsEnemiesAndTheItemSavesPointsAndStarsAndLoadsTheNextLevel()
	{
		Start(1, "current_level", 1);
		PlaceAt(2.7f);
		WaitUntil(() => Player.position.x > 3.8f);
		PlaceAt(12);
		Get<PlayerDeath>("player").protectedPlayer();
		ItemBase item = UseItem("invincibleBox").GetComponent<ItemBase>();
		Assert.True(Get<EnemyPoint>("enemyPoint1").isRuning);
		bool cleared = false;
		// The listener captures the state at the moment onLevelEnd is broadcast, which shows the
		// enemies and the item were cleared before the next level loads.
		MessageDispatcher.MessageHandler<LevelEndMessage> check = message =>
			cleared = !Get<EnemyPoint>("enemyPoint1").isRuning && !Get<EnemyPoint>("enemyPoint2").isRuning && !item.isEnabled;
		MessageDispatcher.AddListener("onLevelEnd", check);
		PlaceAt(32.8f);
		WaitUntil(() => Host.loadedLevel == 2, 2);
		MessageDispatcher.RemoveListener("onLevelEnd", check);
		Assert.True(cleared);
		// Level 1 saves 3 points and 2 stars, and the max and current levels move to 2.
		// current_points is written as 0, and the -1 default tells that apart from a missing key.
		Assert.Equal(3, PlayerPrefs.GetInt("level_points_1"));
		Assert.Equal(2, PlayerPrefs.GetInt("level_stars_1"));
		Assert.Equal(2, PlayerPrefs.GetInt("max_level"));
		Assert.Equal(2, PlayerPrefs.GetInt("current_level"));
		Assert.Equal(0, PlayerPrefs.GetInt("current_points", -1));
	}

	[Fact]
	public void FinalLevelRunsTheBossPortalAndCreditsThenSavesTheGameAsFinished()
	{
		Start(4, "current_level", 4);
		PlaceAt(32.5f);
		// The final level's sequence is tracked by its time scale. It is 0.5 while the boss shows
		// and input is off, and 0.3 when the player plays its light clip. It returns to 1 once the
		// light is DARK, with the final music, the bloom and the dark tree.
		WaitUntil(() => Time.timeScale == 0.5f, 2);
		Assert.True(Obj("boss").renderer.enabled);
		Assert.False(Get<PlataformMove>("player").inputEnabled);
		WaitUntil(() => Time.timeScale == 0.3f, 5);
		Assert.Equal("light", Clip("player"));
		WaitUntil(() => !Player.gameObject.activeSelf, 3);
		WaitUntil(() => Light == LightManager.LightTypes.DARK, 5);
		AudioSource music = Get<AudioSource>("music");
		Assert.True(music.isPlaying && music.clip.name == "final_music");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("bloom", Clip("flower"));
		Assert.Equal("tree_dark", Get<tk2dSprite>("tree1").spriteName);
		WaitUntil(() => Host.loadedLevel == 5, 60);
		Assert.True(SaveAndLoadUtil.getGameComplet());
		// Reaching scene 5 marks the game complete and leaves the current level at 4.
		Assert.Equal(4, SaveAndLoadUtil.getCurrentLevel());
	}
}
