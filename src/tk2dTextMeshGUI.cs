using UnityEngine;

/// <summary>
/// Padding text mesh.
/// </summary>
[RequireComponent(typeof(tk2dTextMesh))]
public class tk2dTextMeshGUI : MonoBehaviourExtends
{
		/// <summary>
		/// Posição que alinha este objeto na tela.
		/// </summary>
		public ScreenPosition screenPosition;
		
		/// <summary>
		/// Distancia da borda esquerda
		/// </summary>
		[MultiRangeAttribute(0, 10, "Distancia da margem esquerda da posicao dessa GUI.")]
		public float paddingLeft;
		
		/// <summary>
		/// Distancia da borda topo
		/// </summary>
		[MultiRangeAttribute(0, 10, "Distancia da margem esquerda da posicao dessa GUI.")]
		public float paddingTop;

		/// <summary>
		/// Sprite.
		/// </summary>
		protected tk2dSprite sprite; 

		/// <summary>
		/// Scale is applied before anchoring. The paddings then shift right and down from the
		/// anchor, or from the current position when there is no anchor. This runs only once, on
		/// wake.
		/// </summary>
		protected virtual void Awake()
		{
				base.Awake();
				
				sprite = GetComponent<tk2dSprite>();
				// Ajusta a escala padrao
				gameObject.transform.localScale = GUIUtil.getObjectScale(gameObject);
				
				// Realoca o botão na tela se ele possuir uma posição
				if (screenPosition != ScreenPosition.None) {
						gameObject.transform.position = GUIUtil.getObjectPosition(gameObject, screenPosition, 0, true);
				}
				
				gameObject.transform.position += new Vector3(paddingLeft, -paddingTop, 0);
		}
}
