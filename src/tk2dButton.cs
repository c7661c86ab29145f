using UnityEngine;
using TouchScript.Gestures;

/// <summary>
/// Botão da Gui.
/// </summary>
[RequireComponent(typeof(TouchScript.Gestures.TapGesture))]
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(BoxCollider))]
public class tk2dButton : tk2dGUIBase
{
		/// <summary>
		/// Som opcional de click.
		/// </summary>
		public AudioClip clickAudio;
		
		/// <summary>
		/// Delegate de click do botão.
		/// </summary>
		public delegate void ButtonPress(tk2dButton button);
		
		/// <summary>
		/// Delegate suscrito no botão.
		/// </summary>
		public ButtonPress buttonPress;

		protected override void Awake()
		{
				base.Awake();
				
				// Habilita a collider como trigger para detectar click
				GetComponent<BoxCollider>().isTrigger = true;
				// Taps must finish within one second to be recognised.
				GetComponent<TapGesture>().StateChanged += handleStateChanged;
				GetComponent<TapGesture>().TimeLimit = 1;
				
				// Desabilita audio source para util somente o PlayOneShot();
				audio.Stop();
		}

		/// <summary>
		/// The callback runs before the click sound. A disabled button ignores recognised taps. No
		/// sound plays while audio is off or no clip is set.
		/// </summary>
		protected virtual void handleStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e)
		{
				// Detecta click do usuario
				if (e.State == Gesture.GestureState.Recognized && isEnabled) {
						if (buttonPress != null) {
								buttonPress(this);
						}
						
						// Toca som de click somente se existir um som
						if (Pause.isAudioEnabled && clickAudio) { 
								audio.PlayOneShot(clickAudio);
						}
				}
		}
}
