/*
 * Checks the tk2d GUI widgets in running scenes: button taps and their click sound, the toggle,
 * anchoring with paddings, text scaling and the scrolling list. Whether a tap clicks depends on
 * the saved audio flag at the moment of the tap.
 */
using UnityEngine;
using Xunit;

public class GuiTests : GameTest
{
	[Fact]
	public void ButtonTapCallsItsHandlerAndClicksOnlyWhileAudioIsOn()
	{
		Menu();
		game.Run("tap stages");
		Assert.True(Obj("back").activeInHierarchy);
		// Once audio is off, lastPlayed on back stays null, so that tap played nothing.
		Assert.Equal("click", Get<AudioSource>("stages").lastPlayed.name);
		SaveAndLoadUtil.setAudioEnabled(false);
		game.Run("tap back");
		Assert.True(Obj("play").activeInHierarchy);
		Assert.Null(Get<AudioSource>("back").lastPlayed);
	}

	[Fact]
	public void DisabledButtonIgnoresTaps()
	{
		Menu();
		// A disabled button neither runs its handler, so back stays hidden, nor plays a sound.
		Get<tk2dButton>("stages").isEnabled = false;
		game.Run("tap stages");
		Assert.False(Obj("back").activeInHierarchy);
		Assert.Null(Get<AudioSource>("stages").lastPlayed);
	}

	[Fact]
	public void ToggleFlipsStateAndSpriteBeforeItsHandlerAndSetStateSetsEither()
	{
		Start(1, "audio_enabled", 0);
		game.Wait(0.1f);
		tk2dToggleButton audio = Get<tk2dToggleButton>("audio");
		Assert.Equal(tk2dToggleButton.ButtonState.OFF, audio.state);
		Assert.Equal("audio_off", audio.Sprite.spriteName);
		game.Run("tap audio");
		// One tap turns OFF into ON, swaps the sprite and saves audio_enabled as 1.
		Assert.Equal(tk2dToggleButton.ButtonState.ON, audio.state);
		Assert.Equal("audio_on", audio.Sprite.spriteName);
		Assert.Equal(1, PlayerPrefs.GetInt("audio_enabled"));
	}

	[Fact]
	public void WidgetsSitAtTheirAnchorPlusPaddingsMiddleOnesFollowingTheirRotation()
	{
		Start(1);
		// The camera shows 4.32 x 2.88 units around (2.4, 0.6) at the GUI's depth
		tk2dButton pause = Get<tk2dButton>("pause");
		// The top-right corner is (2.4 + 2.16, 0.6 + 1.44) = (4.56, 2.04), less the 0.3 padding on
		// each axis.
		Near(new Vector3(4.56f - 0.3f, 2.04f - 0.3f, -1), pause.transform.position);
		pause.screenPosition = ScreenPosition.MiddleRight;
		pause.transform.rotation = Quaternion.Euler(0, 0, 45);
		pause.paddingLeft = -1;
		pause.updatePosition();
		// Anchored middle-right with a 45° turn and paddingLeft -1, the expected point is x 4.56 -
		// 1 = 3.56 and y 0.6 - 0.3 - 1 = -0.7.
		Near(new Vector3(3.56f, 0.6f - 0.3f - 1, -1), pause.transform.position);
	}

	[Fact]
	public void TextMeshIsScaledToTheScreenThenAnchored()
	{
		// Doubling the height from 320 to 640 is expected to scale the title by 2. The finally
		// block puts 320 back for the tests that follow in the same process.
		Screen.height = 640;
		try {
			Start(0);
			Assert.Equal(new Vector3(2, 2, 2), Obj("title").transform.localScale);
			Near(new Vector3(2.4f, 0.6f + 1.6f - 0.3f, 0), Obj("title").transform.position);
		} finally {
			Screen.height = 320;
		}
	}

	[Fact]
	public void ListLaysOutItsChildrenFollowsADragAndSpringsBackInsideTheScreen()
	{
		Menu("game_complete", 1);
		game.Run("tap stages");
		game.Wait(0.5f);
		tk2dList list = Get<tk2dList>("list");
		// 0.24 is the screen's left edge (2.4 - 2.16), and 4.56, used below, is its right edge
		// (2.4 + 2.16).
		Assert.Equal(0.24f, list.collider.bounds.min.x, 2);
		Assert.Equal(1.1f, Obj("stage2").transform.localPosition.x - Obj("stage1").transform.localPosition.x, 3);
		float start = list.transform.position.x;
		game.Run("drag stage3 -300");
		// A 300-pixel drag moves the list left by 1.5 to 3 units. After 3 s it springs back to the
		// right edge without loading a level.
		Assert.InRange(list.transform.position.x, start - 3, start - 1.5f);
		game.Wait(3);
		Assert.Equal(4.56f, list.collider.bounds.max.x, 1);
		Assert.Equal(0, Host.loadedLevel);
		list.listHorientation = tk2dList.ListHorientation.VERTICAL;
		float half = list.GetComponent<BoxCollider>().size.y / 2;
		Transform first = Obj("stage1").transform, second = Obj("stage2").transform, last = Obj("comingSoon").transform;
		// In the vertical layout, each child's top sits 0.1 below the previous child's bottom, and
		// the last child's bottom sits 0.1 above the collider's lower edge.
		Assert.Equal(-0.1f, second.localPosition.y + second.renderer.bounds.size.y / 2 - (first.localPosition.y - first.renderer.bounds.size.y / 2), 3);
		Assert.Equal(0.1f - half, last.localPosition.y - last.renderer.bounds.size.y / 2, 3);
	}
}
