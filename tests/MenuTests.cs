/*
 * Walks the menu scene through the splash, play, the stages list, the credits and scene 5's stages
 * button. The tests seed progress through PlayerPrefs and check which objects show, which level
 * Host reports as loaded and what was saved.
 */
using System.Linq;
using TouchScript.Gestures;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashPlaysFadesOutThenShowsTheMenu()
	{
		Start(0);
		game.Wait(0.5f);
		Assert.Equal("splash", Clip("splash"));
		Assert.False(Obj("play").activeInHierarchy);
		game.Wait(2);
		Assert.True(Obj("background").activeInHierarchy);
		// At 2.5 s the background shows while the splash is partly faded, with alpha between 0.1
		// and 0.9. By 3.7 s the splash is gone and all three menu buttons show.
		Assert.InRange(Get<tk2dAnimatedSprite>("splash").color.a, 0.1f, 0.9f);
		game.Wait(1.2f);
		Assert.False(Obj("splash").activeInHierarchy);
		Assert.All(new[] { "play", "stages", "credits" }, name => Assert.True(Obj(name).activeInHierarchy));
	}

	[Fact]
	public void PlayLoadsTheSavedLevelShowingTheLoadingObject()
	{
		Menu("current_level", 3);
		bool loadingShown = false;
		// The StateChanged handler runs during the tap, so it sees the loading clone before the
		// level loads. The |= keeps true through later state changes.
		Get<TapGesture>("play").StateChanged += (sender, e) => loadingShown |= GameObject.Find("loading(Clone)") != null;
		game.Run("tap play");
		Assert.True(loadingShown);
		Assert.Equal(3, Host.loadedLevel);
	}

	[Fact]
	public void StagesShowWhatProgressUnlockedWithTheirStarsAndBackReturns()
	{
		Menu("max_level", 2, "level_stars_1", 2);
		game.Run("tap stages");
		game.Wait(1);
		// max_level 2 unlocks two stages, and level_stars_1 2 lights the first two of stage 1's
		// three fires.
		Assert.Equal(new[] { true, true, false, false, false }, new[] { "stage1", "stage2", "stage3", "stage4", "comingSoon" }.Select(n => Obj(n).activeInHierarchy));
		Assert.Equal(new[] { true, true, false }, Get<tk2dLevelButton>("stage1").fires.Select(f => f.renderer.enabled));
		Bounds list = Get<tk2dList>("list").collider.bounds;
		// The list's bounds must stay between the screen edges 0.24 and 4.56.
		Assert.InRange(list.min.x, 0.24f, list.max.x);
		Assert.InRange(list.max.x, list.min.x, 4.56f);
		game.Run("tap back");
		Assert.True(Obj("play").activeInHierarchy);
		Assert.False(Obj("list").activeInHierarchy);
	}

	/// <summary>
	/// Trace: max 1 shows one stage, 3 shows three, and 4 shows all four plus comingSoon. A
	/// finished game shows all five even at max 1.
	/// </summary>
	[Theory]
	[InlineData(1, 0, 1)]
	[InlineData(3, 0, 3)]
	[InlineData(4, 0, 5)]
	[InlineData(1, 1, 5)]
	public void StagesUnlockByMaxLevelOrAFinishedGame(int maxLevel, int gameComplete, int shown)
	{
		Menu("max_level", maxLevel, "game_complete", gameComplete);
		game.Run("tap stages");
		Assert.Equal(shown, new[] { "stage1", "stage2", "stage3", "stage4", "comingSoon" }.Count(n => Obj(n).activeInHierarchy));
	}

	[Fact]
	public void PickingAStageClearsTheRunSavesItAsCurrentAndLoadsIt()
	{
		Menu("max_level", 2, "current_points", 5, "current_save_point", 2, "current_item", "JetPack");
		game.Run("tap stages");
		game.Wait(0.5f);
		game.Run("tap stage2");
		// The picked stage loads and becomes current_level, while points, save point and item are
		// reset. The -1 and null defaults prove that zero and empty were written.
		Assert.Equal(2, Host.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("current_level"));
		Assert.Equal(0, PlayerPrefs.GetInt("current_points", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("current_save_point", -1));
		Assert.Equal("", PlayerPrefs.GetString("current_item", null));
	}

	[Fact]
	public void CreditsScrollUpFromBelowTheScreenUntilTapped()
	{
		Menu();
		game.Run("tap credits");
		Transform credits = Obj("credits(Clone)").transform;
		// The credits start with y + 2.5 at or below -1, within 0.02, and after 3 s sit near -2.9.
		Assert.True(credits.position.y + 2.5f <= -1 + 0.02f);
		game.Wait(3);
		Assert.Equal(-3.5f + 0.6f, credits.position.y, 1);
		game.Run("tap credits(Clone)");
		game.Wait(0.1f);
		Assert.False(credits.gameObject.activeSelf);
		Assert.True(Obj("play").activeInHierarchy);
	}

	[Fact]
	public void CreditsReturnToTheMenuOncePastTheTop()
	{
		Menu();
		game.Run("tap credits");
		Transform credits = Obj("credits(Clone)").transform;
		WaitUntil(() => !credits.gameObject.activeSelf, 60);
		// Without a tap, the credits end once y - 2.5 lies between 2.2 and 2.25, and the menu
		// returns.
		Assert.InRange(credits.position.y - 2.5f, 2.2f, 2.25f);
		Assert.True(Obj("play").activeInHierarchy);
	}

	[Fact]
	public void FullVersionStagesSavesLevelOneAndLoadsTheMenu()
	{
		Start(5, "current_level", 4);
		game.Run("tap stages");
		// From scene 5, stages sets current_level to 1 even though 4 was saved, and then loads
		// scene 0.
		Assert.Equal(0, Host.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("current_level"));
	}
}
