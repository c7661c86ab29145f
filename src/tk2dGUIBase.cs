using UnityEngine;
using TouchScript.Gestures;

/// <summary>
/// Classe base para os sprites da GUI.
/// </summary>
[RequireComponent(typeof(tk2dSprite))]
public class tk2dGUIBase : MonoBehaviourExtends
{
		/// <summary>
		/// Posição que alinha este objeto na tela.
		/// </summary>
		public ScreenPosition screenPosition;
		
		/// <summary>
		/// Distancia da borda esquerda
		/// </summary>
		[MultiRangeAttribute(-10, 10, "Distancia da margem esquerda da posicao dessa GUI.")]
		public float paddingLeft;
		
		/// <summary>
		/// Distancia da borda topo
		/// </summary>
		[MultiRangeAttribute(-10, 10, "Distancia do topo da posicao dessa GUI.")]
		public float paddingTop;
		
		/// <summary>
		/// Posicao no eixo Z
		/// </summary>
		[MultiRangeAttribute(-10, 10, "Posicao da GUI em relação as outras no eixo Z.")]
		public float paddingZ;

		/// <summary>
		/// Sprite.
		/// </summary>
		protected tk2dSprite sprite; 
		
		/// <summary>
		/// Retorna instancia do sprite.
		/// </summary>
		/// <value>Sprite.</value>
		public tk2dSprite Sprite {
				get {
						return this.sprite;
				}
		}

		/// <summary>
		/// Placement runs once on wake; call updatePosition again if the anchor or the paddings
		/// change later.
		/// </summary>
		protected virtual void Awake()
		{
				base.Awake();
				
				sprite = GetComponent<tk2dSprite>();
				
				this.updatePosition();
		}
		
		/// <summary>
		/// Posiciona a gui na tela na posicao correta.
		/// </summary>
		public virtual void updatePosition()
		{
				// Realoca o botão na tela se ele possuir uma posição
				if (screenPosition != ScreenPosition.None) {
						
						// Anchors first; the paddings added below are relative to this anchor.
						gameObject.transform.position = GUIUtil.getObjectPosition(gameObject, screenPosition, this.paddingZ, true);
				}

				// Seta a posição Middle
				if (screenPosition == ScreenPosition.MiddleCenter || screenPosition == ScreenPosition.MiddleLeft || screenPosition == ScreenPosition.MiddleRight) {
						
						Vector3 oldPosition = Vector3.zero, newPosition = Vector3.zero;
						newPosition = gameObject.transform.position + new Vector3(paddingLeft, -paddingTop, 0);
						
						// For middle anchors, y follows the object's z rotation: y = anchor y -
						// paddingTop + paddingLeft * tan(angle). For example, paddingLeft 1 at 45
						// degrees adds 1 to y.
						newPosition = new Vector3(	newPosition.x,
													transform.position.y - paddingTop + (newPosition.x - transform.position.x) * Mathf.Tan((Mathf.Deg2Rad * transform.rotation.eulerAngles.z)),
													newPosition.z);
						
						transform.position = newPosition;
						
				} else {
					
						// Other anchors are offset directly; a positive paddingTop moves the
						// object down.
						gameObject.transform.position += new Vector3(paddingLeft, -paddingTop, 0);
				}
		}

}
