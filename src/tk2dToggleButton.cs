using UnityEngine;
using TouchScript.Gestures;

/// <summary>
/// Botão com sprites de on e off.
/// </summary>
public class tk2dToggleButton : tk2dButton
{
		/// <summary>
		/// Estado da lampada do botão.
		/// </summary>
		public enum ButtonState {
				
				OFF,
				ON
		}
		
		/// <summary>
		/// Sprite que é usado ao clicar no botão.
		/// </summary>
		public string onSpriteName;
		
		/// <summary>
		/// Sprite que é usado com o botão desligado.
		/// </summary>
		public string offSpriteName;
		
		/// <summary>
		/// Estado inicial do botão.
		/// </summary>
		public ButtonState initialState;
		
		/// <summary>
		/// Estado atual do botão.
		/// </summary>
		protected ButtonState _state;
		
		/// <summary>
		/// Delegate de mudança de botão.
		/// </summary>
		public delegate void ToggleButtonChange(ButtonState newState);
		public ToggleButtonChange toggleButtonChange;
		
		/// <summary>
		/// Estado atual do botão.
		/// </summary>
		/// <value>The state.</value>
		public ButtonState state {
				get {
						return _state;
				}
		}
		
		/// <summary>
		/// The sprite comes from the base Awake, so that call must come first. The state starts at
		/// initialState and shows the matching sprite.
		/// </summary>
		protected override void Awake()
		{
				base.Awake();

				// Set the initial state
				if (initialState == ButtonState.ON) {
						sprite.SetSprite(onSpriteName);
				} else {
						sprite.SetSprite(offSpriteName);
				}
				
				_state = initialState;
		}

		/// <summary>
		/// Flips between ON and OFF and swaps the sprite. Without a sprite nothing happens and the
		/// state is unchanged.
		/// </summary>
		public void changeState()
		{
				if (!sprite) {
						return;
				}
				
				// Switch the state
				if (state == ButtonState.ON) {
						_state = ButtonState.OFF;
						sprite.SetSprite(offSpriteName);
				} else {
						_state = ButtonState.ON;
						sprite.SetSprite(onSpriteName);
				}
				
				if (toggleButtonChange != null) {
						toggleButtonChange(_state);
				}
		}
		
		/// <summary>
		/// Seta uma status para o botão.
		/// </summary>
		/// <param name="newState">New state.</param>
		public void setState(ButtonState newState)
		{
				// Any value other than OFF is treated as ON.
				if (!sprite) {
						return;
				}

				// Switch the state
				if (newState == ButtonState.OFF) {
						_state = ButtonState.OFF;
						sprite.SetSprite(offSpriteName);
				} else {
						_state = ButtonState.ON;
						sprite.SetSprite(onSpriteName);
				}
		}
		
		/// <summary>
		/// The state flips before the base handler runs buttonPress, so the callback already sees
		/// the new state. A disabled button neither flips nor calls back.
		/// </summary>
		protected override void handleStateChanged(object sender, TouchScript.Events.GestureStateChangeEventArgs e)
		{
				// Detecta click do usuario
				if (e.State == Gesture.GestureState.Recognized && isEnabled) {
						
						changeState();
				}
				
				base.handleStateChanged(sender, e);
		}
}
