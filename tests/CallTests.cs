/*
 * Tests the static helpers the game calls directly: the PlayerPrefs-backed save helpers, touch hit
 * testing, enum descriptions and the message dispatcher. The save tests first empty
 * PlayerPrefs.All, so the getters read their defaults from nothing. Because GameTest turns off
 * parallel test runs, another test cannot change this shared static state while one is running.
 */
using System;
using UnityEngine;
using Xunit;

public class CallTests : GameTest
{
	[Fact]
	public void SaveAndLoadUtilKeepsEachValueUnderItsKeyWithItsDefault()
	{
		PlayerPrefs.All.Clear();
		Assert.Equal(1, SaveAndLoadUtil.getCurrentLevel());
		Assert.Equal(1, SaveAndLoadUtil.getMaxLevel());
		// All four getters default to zero on empty prefs, so their sum must be zero.
		Assert.Equal(0, SaveAndLoadUtil.getCurrentPoints() + SaveAndLoadUtil.getCurrentSavePoint() + SaveAndLoadUtil.getLevelPoints(1) + SaveAndLoadUtil.getLevelStarts(1));
		Assert.Equal("", SaveAndLoadUtil.getCurrentItem());
		Assert.False(SaveAndLoadUtil.getGameComplet());
		Assert.True(SaveAndLoadUtil.getAudioEnabled());
		SaveAndLoadUtil.setCurrentItem("Wall");
		SaveAndLoadUtil.setCurrentPoints(4);
		SaveAndLoadUtil.setCurrentSavePoint(2);
		SaveAndLoadUtil.setGameComplet(true);
		SaveAndLoadUtil.setAudioEnabled(false);
		Assert.Equal("Wall", PlayerPrefs.GetString("current_item"));
		Assert.Equal(4, PlayerPrefs.GetInt("current_points"));
		Assert.Equal(2, PlayerPrefs.GetInt("current_save_point"));
		Assert.Equal(1, PlayerPrefs.GetInt("game_complete"));
		// The -1 default tells a stored 0 apart from a missing key, so this proves that
		// setAudioEnabled(false) wrote the key.
		Assert.Equal(0, PlayerPrefs.GetInt("audio_enabled", -1));
		Assert.True(SaveAndLoadUtil.getGameComplet());
		Assert.False(SaveAndLoadUtil.getAudioEnabled());
	}

	[Fact]
	public void MaxLevelOnlyRisesAndLevelScoresKeepTheBest()
	{
		PlayerPrefs.All.Clear();
		SaveAndLoadUtil.setCurrentLevel(3);
		// Lowering the current level to 2 must leave the maximum at 3.
		SaveAndLoadUtil.setCurrentLevel(2);
		Assert.Equal(2, SaveAndLoadUtil.getCurrentLevel());
		Assert.Equal(3, SaveAndLoadUtil.getMaxLevel());
		// The float 7.9 is expected to be stored as the int 7, and the later 5 is lower, so 7
		// stays. Stars likewise keep 2 over 1.
		SaveAndLoadUtil.setLevelPoints(2, 7.9f);
		SaveAndLoadUtil.setLevelPoints(2, 5);
		SaveAndLoadUtil.setLevelStarts(2, 2);
		SaveAndLoadUtil.setLevelStarts(2, 1);
		Assert.Equal(7, PlayerPrefs.GetInt("level_points_2"));
		Assert.Equal(2, SaveAndLoadUtil.getLevelStarts(2));
		Assert.Equal(0, SaveAndLoadUtil.getLevelPoints(1));
	}

	[Fact]
	public void TestTouchTellsWhetherATouchOfThePhaseHitsTheObjectFirst()
	{
		Menu();
		game.Run("tap stages");
		game.Wait(0.5f);
		Transform stage = Obj("stage1").transform;
		Vector2 onStage = Camera.main.WorldToScreenPoint(stage.position);
		Touch away = new Touch { position = new Vector2(5, 5), phase = TouchPhase.Began };
		Input.SetTouches(new Touch { position = onStage, phase = TouchPhase.Began });
		// A single touch that began over the stage is expected to report the stage and not the
		// list.
		Assert.True(InputUtil.testTouch(stage));
		Assert.False(InputUtil.testTouch(Obj("list").transform));
		Assert.False(InputUtil.testTouch(stage, TouchPhase.Ended));
		Input.SetTouches(away, new Touch { position = onStage, phase = TouchPhase.Began });
		Assert.True(InputUtil.testTouch(stage, TouchPhase.Began));
		// The same two touches, with a null phase and false as the third argument, are expected to
		// give false.
		Assert.False(InputUtil.testTouch(stage, null, false));
		Input.SetTouches();
		Assert.False(InputUtil.testTouch(stage));
	}

	[Fact]
	public void DescriptionIsTheAttributesTextOrTheMembersName()
	{
		// JET_PATK yields the attribute's text "JetPack", while DARK is expected to come back as
		// its member name.
		Assert.Equal("JetPack", ItensProvider.getItemName(ItensProvider.Itens.JET_PATK));
		Assert.Equal("DARK", DescriptionUtil.getDescription(LightManager.LightTypes.DARK));
	}

	[Fact]
	public void DispatcherRequiresAListenerOnlyWhenAskedAndKeepsDeliveringWhenOneRemovesItself()
	{
		// With no listener for "nobody", REQUIRE_LISTENER throws, while DONT_REQUIRE_LISTENER
		// returns quietly.
		Assert.Throws<InvalidOperationException>(() => MessageDispatcher.Broadcast(new Message("nobody"), DispatcherMode.REQUIRE_LISTENER));
		MessageDispatcher.Broadcast(new Message("nobody"), DispatcherMode.DONT_REQUIRE_LISTENER);
		int calls = 0;
		// once starts as null so that the lambda can capture the variable and pass itself to
		// RemoveListener.
		MessageDispatcher.MessageHandler<PlayerMessage> once = null;
		once = message => {
			calls++;
			MessageDispatcher.RemoveListener("test", once);
		};
		MessageDispatcher.MessageHandler<PlayerMessage> always = message => calls += 10;
		MessageDispatcher.AddListener("test", once);
		MessageDispatcher.AddListener("test", always);
		MessageDispatcher.Broadcast(new PlayerMessage("test"), DispatcherMode.REQUIRE_LISTENER);
		MessageDispatcher.Broadcast(new PlayerMessage("test"), DispatcherMode.REQUIRE_LISTENER);
		MessageDispatcher.RemoveListener("test", always);
		// Trace: on the first broadcast, once adds 1 and removes itself, and always still runs and
		// adds 10. The second broadcast reaches only always, adding 10, so the total is 1 + 10 +
		// 10 = 21.
		Assert.Equal(21, calls);
	}
}
