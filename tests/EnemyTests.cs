/*
 * Runs level 1 through the frame loop to check enemy points and their enemies. It covers when they
 * start and stop relative to the player's position, how deaths and waits change which enemy layers
 * ignore the player, the shooter's firing rate, the platform enemy's clips and the light point's
 * switch. The tests place the player with PlaceAt and then step time with Wait or WaitUntil, so
 * each assert depends on the order of placements and waits before it.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	[Fact]
	public void EnemiesStartAheadStopBehindAndAreClearedOnDeathAfterKilling()
	{
		Start(1);
		PlaceAt(7.2f);
		EnemyPoint point = Get<EnemyPoint>("enemyPoint1");
		// With startBeforeCollide at 1, the point is expected to stay idle at 7.2 and to start
		// once the player reaches 7.6 to 7.7.
		point.lightEnemy.GetComponent<EnemyBase>().startBeforeCollide = 1;
		game.Wait(0.1f);
		Assert.False(point.isRuning);
		WaitUntil(() => point.isRuning);
		Assert.InRange(Player.position.x, 7.6f, 7.7f);
		GameObject walker = Obj("walker(Clone)");
		WaitUntil(() => Clip("player") == "death_enemy", 3);
		WaitUntil(() => Clip("player") == "run");
		Assert.False(walker.activeSelf);
		Assert.False(point.isRuning);
		// After the enemy death, the normal enemy layer collides with the player again.
		Assert.False(Physics.GetIgnoreLayerCollision(EnemyBase.NORMAL_ENEMY_LAYER, Scenes.PLAYER_LAYER));
		PlaceAt(12);
		game.Wait(0.1f);
		// Returning to 12 restarts the point and reactivates the same walker. At 13.5 both are
		// stopped again.
		Assert.True(point.isRuning && walker.activeSelf);
		PlaceAt(13.5f);
		game.Wait(0.1f);
		Assert.False(point.isRuning || walker.activeSelf);
	}

	[Fact]
	public void StartWhenCollideEnemyKillsOnlyAfterItsWait()
	{
		Start(1);
		PlaceAt(15);
		WaitUntil(() => Physics.GetIgnoreLayerCollision(EnemyBase.COLLIDER_ENEMY_LAYER, Scenes.PLAYER_LAYER));
		// A fall death while the collider-enemy layer is still ignored must hide the waiter and
		// restore the collision.
		Get<PlayerDeath>("player").killPlayer(PlayerDeath.DeathType.FALL, null);
		WaitUntil(() => !Obj("waiter(Clone)").activeSelf);
		Assert.False(Physics.GetIgnoreLayerCollision(EnemyBase.COLLIDER_ENEMY_LAYER, Scenes.PLAYER_LAYER));
		WaitUntil(() => Clip("player") == "run");
		PlaceAt(15);
		WaitUntil(() => Physics.GetIgnoreLayerCollision(EnemyBase.COLLIDER_ENEMY_LAYER, Scenes.PLAYER_LAYER));
		EnemyBase waiter = Get<EnemyBase>("waiter(Clone)");
		// Back at 15 the waiter is held: it cannot start and the player keeps running. 1.6 s later
		// it may start and collisions return, so a player placed 0.3 before it dies within 2 s.
		Assert.False(waiter.canStartEnemy);
		Assert.Equal("run", Clip("player"));
		game.Wait(1.6f);
		Assert.True(waiter.canStartEnemy);
		Assert.False(Physics.GetIgnoreLayerCollision(EnemyBase.COLLIDER_ENEMY_LAYER, Scenes.PLAYER_LAYER));
		PlaceAt(waiter.transform.position.x - 0.3f);
		WaitUntil(() => Clip("player") == "death_enemy", 2);
	}

	[Fact]
	public void ShooterFiresAtThePlayerAtItsFrequency()
	{
		Start(1);
		PlaceAt(12.8f);
		// The player is stopped and protected, so it neither leaves the shooter's range nor dies
		// while hits are counted.
		Get<PlataformMove>("player").isEnabled = false;
		Get<PlayerDeath>("player").protectedPlayer();
		game.Wait(0.1f);
		ShootherEnemy shooter = Get<ShootherEnemy>("shooter(Clone)");
		int hits = 0;
		shooter.targetHitDelegate = (enemy, target) => hits++;
		game.Wait(1.9f);
		Assert.Equal(0, hits);
		WaitUntil(() => Clip("shooter(Clone)") == "attack", 0.5f);
		game.Wait(4.9f);
		// The expected sequence is no hit in the first 1.9 s, the attack clip within the next 0.5
		// s, then exactly three hits over the following 4.9 s.
		Assert.Equal(3, hits);
	}

	[Fact]
	public void PlatformEnemyShowsItsJumpClipInTheAirAndFreezesItsWalkClip()
	{
		Start(1);
		PlaceAt(7.7f);
		game.Wait(0.05f);
		PlataformEnemy walker = Get<PlataformEnemy>("walker(Clone)");
		Assert.False(walker.isGround);
		Assert.Equal("jump", Clip("walker(Clone)"));
		WaitUntil(() => walker.isGround);
		game.Wait(0.05f);
		Assert.Equal("walk", Clip("walker(Clone)"));
		// The dark walker seeks nothing and has no jump clip: its sprite plays the walk by itself.
		Start(1, "current_save_point", 1, "current_light", (int)LightManager.LightTypes.DARK);
		game.Wait(0.1f);
		PlataformEnemy darkWalker = Get<PlataformEnemy>("darkWalker(Clone)");
		Assert.False(darkWalker.isGround);
		Assert.Equal("walk", Clip("darkWalker(Clone)"));
		// In the air, the walk clip is paused instead of being swapped for a jump clip. Landing
		// unpauses it.
		Assert.True(darkWalker.GetComponent<tk2dAnimatedSprite>().Paused);
		WaitUntil(() => darkWalker.isGround);
		game.Wait(0.05f);
		Assert.False(darkWalker.GetComponent<tk2dAnimatedSprite>().Paused);
	}

	[Fact]
	public void LightPointFlipsTheLightEnemiesSwitchAtOnceAndTheEffectDestroysThem()
	{
		Start(1);
		// Moving the light point to x 10.3 puts it in the player's path from 9.8. Protection keeps
		// an enemy from ending the run first.
		Obj("lightPoint").transform.position = new Vector3(10.3f, 0.3f, 0);
		PlaceAt(9.8f);
		Get<PlayerDeath>("player").protectedPlayer();
		WaitUntil(() => LightManager.currentLightType == LightManager.LightTypes.DARK);
		Assert.False(Obj("walker(Clone)").activeSelf);
		GameObject darkWalker = Obj("darkWalker(Clone)");
		Assert.True(darkWalker.activeSelf);
		// At the switch, the light walker is already gone and the dark one is active, while the
		// tree still shows its light sprite.
		Assert.Equal("light", Clip("player"));
		Assert.Equal("tree_light", Get<tk2dSprite>("tree1").spriteName);
		game.Wait(0.1f);
		// Within 0.1 s the dark walker is hidden and an enemyDeath clone exists. After 1 s more,
		// the tree is dark and the light effect clone is gone.
		Assert.False(darkWalker.activeSelf);
		Assert.True(Obj("enemyDeath(Clone)").activeSelf);
		game.Wait(1);
		Assert.Equal("tree_dark", Get<tk2dSprite>("tree1").spriteName);
		Assert.Null(GameObject.Find("lightEffect(Clone)"));
	}
}
