using UnityEngine;

/// <summary>
/// Versão completa do jogo.
/// </summary>
public class FullVersion : MonoBehaviourExtends
{
		/// <summary>
		/// Botão que levar a lista de fazes.
		/// </summary>
		public tk2dButton stagesButton;
		
		protected override void Awake()
		{
				base.Awake();
				
				stagesButton.buttonPress = stagesButtonPress;
		}
		
		public void stagesButtonPress(tk2dButton button)
		{
				// Level 1 is saved as current before scene 0 is loaded.
				SaveAndLoadUtil.setCurrentLevel(1);
				Application.LoadLevel(0);
		}
}
