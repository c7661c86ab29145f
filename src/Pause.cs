/*
 * Wires up the pause and audio toggle buttons. Awake sets their press handlers, and Start shows
 * the saved audio flag. Each press turns its button's ON state into either a pause broadcast or
 * the saved audio flag.
 */
using UnityEngine;

/// <summary>
/// The pause and audio buttons of a level.
/// </summary>
public class Pause : MonoBehaviourExtends
{
	public tk2dToggleButton pauseButton;
	public tk2dToggleButton audioButton;

	/// <summary>
	/// The saved audio flag.
	/// </summary>
	public static bool isAudioEnabled {
		get { return SaveAndLoadUtil.getAudioEnabled(); }
	}

	protected override void Awake()
	{
		base.Awake();
		pauseButton.buttonPress = pauseButtonPress;
		audioButton.buttonPress = audioButtonPress;
	}

	private void Start()
	{
		audioButton.setState(isAudioEnabled ? tk2dToggleButton.ButtonState.ON : tk2dToggleButton.ButtonState.OFF);
	}

	public void pauseButtonPress(tk2dButton button)
	{
		// Every MonoBehaviourExtends listens for this name, and onPause copies the flag into the
		// pause field that Update methods check.
		MessageDispatcher.Broadcast<PauseMessage>(new PauseMessage("onPauseChanged", pauseButton.state == tk2dToggleButton.ButtonState.ON), DispatcherMode.DONT_REQUIRE_LISTENER);
	}

	public void audioButtonPress(tk2dButton button)
	{
		SaveAndLoadUtil.setAudioEnabled(audioButton.state == tk2dToggleButton.ButtonState.ON);
	}
}
