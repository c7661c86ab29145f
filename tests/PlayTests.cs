/*
 * Exercises the player in level 1: running, jumping and ledges, the scripted intro and its music,
 * points lost on death, and each item taken from a box. Most item tests place the player at 24 and
 * call UseItem, which hands over the box's item and taps the item button. Listeners reads the
 * dispatcher's private table by reflection, so a test can compare listener counts before and after
 * an item.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	PlataformMove Move { get { return Get<PlataformMove>("player"); } }

	/// <summary>How many listeners the dispatcher holds for the message.</summary>
	static int Listeners(string message)
	{
		// Reflection reaches the private static listeners field. The dictionary indexer throws
		// KeyNotFoundException for a message with no entry.
		FieldInfo field = typeof(MessageDispatcher).GetField("listeners", BindingFlags.NonPublic | BindingFlags.Static);
		return ((Dictionary<string, List<Delegate>>)field.GetValue(null))[message].Count;
	}

	[Fact]
	public void PlayerRunsJumpsOnATouchAndClimbsTheLedgesItMeets()
	{
		Start(1);
		PlaceAt(2.5f);
		game.Wait(0.3f);
		// Placed at 2.5, the player keeps running on the ground. A 0.2 s hold followed by a
		// release then jumps above 0.4.
		Assert.True(Player.position.x > 2.55f && Move.isGround);
		game.Run("hold");
		game.Wait(0.2f);
		game.Run("release");
		Assert.True(Player.position.y > 0.4f);
		WaitUntil(() => Move.isGround);
		PlaceAt(5.5f);
		WaitUntil(() => Player.position.x > 6.3f);
		// The ledge met after 5.5 raises y from the rest height of 0.13 to 0.255.
		Assert.Equal(0.125f + 0.13f, Player.position.y, 2);
		PlaceAt(20.4f);
		WaitUntil(() => Player.position.x > 20.9f && Move.moveDirection.x == 0);
		// The wall stops the player at 20.94 with zero horizontal speed, and a jump then lands on
		// top at 0.73.
		Assert.Equal(21 - 0.06f, Player.position.x, 2);
		game.Run("hold");
		game.Run("release");
		WaitUntil(() => Move.isGround && Player.position.x > 21, 5);
		Assert.Equal(0.6f + 0.13f, Player.position.y, 2);
	}

	[Fact]
	public void ScriptedTriggerPlaysItsAnimationsInOrderMovingThePlayerThenFadesTheMusicIn()
	{
		Start(1);
		AudioSource music = Get<AudioSource>("music");
		SpecialAnimation look = Get<PlaySpecialAnimation>("intro").animations[0];
		WaitUntil(() => Clip("player") == "look");
		Vector3 inside = Player.position;
		// Leaving the trigger for one frame and coming back must not restart the script: the clip
		// stays look, the music stays off and movement stays disabled.
		Player.position = new Vector3(0.5f, inside.y, 0);
		game.Wait(Commands.Frame);
		Player.position = inside;
		game.Wait(Commands.Frame);
		Assert.Equal("look", Clip("player"));
		Assert.False(music.isPlaying);
		Assert.False(Move.isEnabled);
		float x = Player.position.x;
		WaitUntil(() => Clip("player") == "walk_in");
		WaitUntil(() => Clip("player") == "run");
		// The walk_in step moves the player 0.2 before run resumes. The music starts below half
		// volume, reaches 1 within 1.2 s, and by then the intro object is gone.
		Assert.Equal(x + 0.2f, Player.position.x, 2);
		Assert.True(music.isPlaying && music.volume < 0.5f);
		game.Wait(1.2f);
		Assert.True(music.volume >= 1);
		Assert.Null(GameObject.Find("intro"));
		int first = 0, second = 0;
		// Starting the same SpecialAnimation a second time must not call the first callback again,
		// so first stays 1.
		look.startAnimation(Get<PlayerAnimation>("player"), () => first++);
		WaitUntil(() => first > 0);
		look.startAnimation(Get<PlayerAnimation>("player"), () => second++);
		WaitUntil(() => second > 0);
		Assert.Equal(1, first);
	}

	/// <summary>
	/// Audio off at save point 0 keeps the music silent, and audio on at save point 1 plays it at
	/// once. Neither case changes after 2 s at 1.3.
	/// </summary>
	[Theory]
	[InlineData(0, 0)]
	[InlineData(1, 1)]
	public void LevelMusicWaitsForTheScriptOnlyAtSavePointZeroWithAudioOn(int audio, int savePoint)
	{
		Start(1, "audio_enabled", audio, "current_save_point", savePoint);
		game.Wait(0.1f);
		Assert.Equal(savePoint > 0, Get<AudioSource>("music").isPlaying);
		PlaceAt(1.3f);
		game.Wait(2);
		Assert.Equal(savePoint > 0, Get<AudioSource>("music").isPlaying);
	}

	[Fact]
	public void PointsAddUpAndADeathCostsSomeNeverBelowZero()
	{
		Start(1);
		PlaceAt(2.7f);
		WaitUntil(() => Player.position.x > 3.8f);
		PlayerItem points = Get<PlayerItem>("player");
		Assert.Equal(3, points.currentPoints);
		// Trace: from 3 points, one death leaves 1 and the next leaves 0, not -1.
		for (int expected = 1; expected >= 0; expected--) {
			Assert.True(Get<PlayerDeath>("player").killPlayer(PlayerDeath.DeathType.ENEMY, null));
			WaitUntil(() => Clip("player") == "run");
			Assert.Equal(expected, points.currentPoints);
		}
	}

	[Fact]
	public void PickedItemShowsItsIconAndATapSpawnsItUntilItsLifetimeEnds()
	{
		Start(1);
		PlaceAt(8.6f);
		WaitUntil(() => Obj("itemButton").activeInHierarchy);
		// The icon sprite is named invencible, spelled that way, and taking the item has removed
		// the box.
		Assert.Equal("invencible", Get<tk2dSprite>("itemButton").spriteName);
		Assert.Null(GameObject.Find("invincibleBox"));
		// The tap spawns the item as a child of the player and hides the button. After 5.1 s the
		// item is destroyed.
		game.Run("tap itemButton");
		GameObject item = Obj("invincible(Clone)");
		Assert.Same(Player, item.transform.parent);
		Assert.False(Obj("itemButton").activeInHierarchy);
		game.Wait(5.1f);
		Assert.False(item);
	}

	[Fact]
	public void ANewItemSpawnsOnlyOnceTheAttachedOneIsDestroyed()
	{
		Start(1);
		PlaceAt(24);
		// Using the second item destroys the attached first one before the shield is parented to
		// the player.
		GameObject invincible = UseItem("invincibleBox");
		GameObject shield = UseItem("shieldBox");
		Assert.False(invincible);
		Assert.Same(Player, shield.transform.parent);
	}

	[Fact]
	public void JetPackFliesWhileATouchIsHeldAndLandsBeforeItGoes()
	{
		Start(1);
		PlaceAt(24);
		GameObject jetPack = UseItem("jetpackBox", 1);
		game.Wait(0.6f);
		game.Run("hold");
		game.Wait(0.5f);
		Assert.Equal("fly", Clip("player"));
		Assert.True(Player.position.y > 0.6f);
		game.Run("release");
		// After the release, the test waits for the 1 s jetpack to expire and expects the player
		// grounded at 0.13.
		WaitUntil(() => !jetPack);
		Assert.True(Move.isGround);
		Assert.Equal(0.13f, Player.position.y, 2);
	}

	[Fact]
	public void ChangeItemRaisesSpeedAndProtectsThePlayerWhileItLasts()
	{
		Start(1);
		PlaceAt(24);
		GameObject item = UseItem("invincibleBox", 1.5f);
		game.Wait(1);
		// While the item lasts, the speed is 1.5 and a death is refused. After it ends, the speed
		// is 1.2 and a death is accepted.
		Assert.Equal(1.5f, Move.moveDirection.x, 2);
		Assert.False(Get<PlayerDeath>("player").killPlayer(PlayerDeath.DeathType.ENEMY, null));
		WaitUntil(() => !item);
		game.Wait(0.5f);
		Assert.Equal(1.2f, Move.moveDirection.x, 2);
		Assert.True(Get<PlayerDeath>("player").killPlayer(PlayerDeath.DeathType.ENEMY, null));
	}

	[Fact]
	public void ShieldShowsOnceThePlayersAnimationEnds()
	{
		Start(1);
		PlaceAt(24);
		// Counted before the shield is used, so the last assert shows that the shield's
		// onFinishLightChange listener went away with it.
		int listeners = Listeners("onFinishLightChange");
		GameObject shield = UseItem("shieldBox", 1);
		// While the player's shield clip plays, the shield is hidden and movement is off. 0.6 s
		// later both are back.
		Assert.False(shield.renderer.enabled);
		Assert.Equal("shield", Clip("player"));
		Assert.False(Move.isEnabled);
		game.Wait(0.6f);
		Assert.True(shield.renderer.enabled);
		Assert.True(Move.isEnabled);
		WaitUntil(() => !shield, 1);
		Assert.Equal(listeners, Listeners("onFinishLightChange"));
	}

	[Fact]
	public void SuperJumpJumpsHigherWithAParticleOnEachJump()
	{
		Start(1);
		PlaceAt(24);
		GameObject superJump = UseItem("superJumpBox");
		game.Wait(0.1f);
		game.Run("hold");
		game.Run("release");
		float top = 0;
		// The highest y over 60 frames should be 0.13 + 0.8, compared to one decimal place.
		for (int i = 0; i < 60; i++, game.Wait(Commands.Frame)) top = Mathf.Max(top, Player.position.y);
		Assert.Equal(0.13f + 0.8f, top, 1);
		Assert.True(superJump.GetComponent<ParticleSystem>().isPlaying);
	}

	[Fact]
	public void WallTurnsSolidAfterThePlayersAnimation()
	{
		Start(1);
		PlaceAt(24);
		GameObject wall = UseItem("wallBox");
		// The wall appears 0.4 behind and 0.15 above the player. It stays a hidden trigger until
		// 0.6 s later, when it turns solid and visible.
		Near(Player.position + new Vector3(-0.4f, 0.15f, 0), wall.transform.position);
		Assert.True(wall.GetComponent<BoxCollider>().isTrigger);
		Assert.False(wall.renderer.enabled);
		game.Wait(0.6f);
		Assert.False(wall.GetComponent<BoxCollider>().isTrigger);
		Assert.True(wall.renderer.enabled);
	}
}
