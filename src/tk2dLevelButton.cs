using UnityEngine;

/// <summary>
/// Botão gui de nivel.
/// </summary>
public class tk2dLevelButton : tk2dButton
{
		/// <summary>
		/// Sprite de estrelinhas dos níveis.
		/// </summary>
		public tk2dSprite[] fires;
		
		/// <summary>
		/// Fase que esse botão represzenta.
		/// </summary>
		[MultiRangeAttribute(1, 4, "Fase a qual este botão representa")]
		public int buttonLevel = 1;
	
		protected override void Awake()
		{
				base.Awake();
				
				// Mostra quantas estrelas o nivel recebeu
				int starts = SaveAndLoadUtil.getLevelStarts(buttonLevel);
				// For N saved stars the first N fires are shown. All stay hidden when N is zero,
				// and all show when N reaches the array length.
				for (int i = 0; i < fires.Length; i++) {
						(fires[i]).renderer.enabled = false;
						
						if ((i + 1) <= starts) {
								(fires[i]).renderer.enabled = true;
						}
				}
		}
}
