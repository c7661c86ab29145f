using UnityEngine;
using System.Collections.Generic;
using TouchScript.Gestures;
using TouchScript.Events;

/// <summary>
/// Itens de um lista na gui estilo ios.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(TapGesture))]
public class tk2dList : tk2dGUIBase
{
		public enum ListHorientation {		
				HORIZONTAL,
				VERTICAL
		}
	
		[SerializeField]
		protected ListHorientation
				_listHorientation;
		
		/// <summary>
		/// Itens que farão parte do item.
		/// </summary>
		public List<Transform> children;
		
		/// <summary>
		/// Espaço entre os itens da gui.
		/// </summary>
		public float gap;
		
		/// <summary>
		/// A tela que vai usar como referencia para posicionar esse gui.
		/// </summary>
		public Camera guiCamera;
		
		/// <summary>
		/// True from a touch beginning until the gesture ends. While true, the list follows the
		/// finger; otherwise it coasts on momentum.
		/// </summary>
		protected bool isHolding;
		
		/// <summary>
		/// Posição do touch na main camera.
		/// </summary>
		protected Vector2 lastTouch;
		
		/// <summary>
		/// Screen corners in world space at the list's depth, measured once in Awake; later camera
		/// moves are not picked up.
		/// </summary>
		protected Vector3 cameraMin;
		
		protected Vector2 cameraMiddle;
		
		protected Vector3 cameraMax;
		
		protected Vector2 cameraSize;
		
		/// <summary>
		/// The last frame's drag delta, kept as momentum after release.
		/// </summary>
		protected float speedX;
		
		protected float speedY;
		
		/// <summary>
		/// Retorna e seta como a lista vai se comportar.
		/// </summary>
		/// <value>The list horientation.</value>
		public ListHorientation listHorientation {
				get {
						return _listHorientation;
				} set {
						if (value == _listHorientation) {
								return;
						}
						_listHorientation = value;
						changeHorientation();
				}
		}
		
		protected override void Awake()
		{
				base.Awake();
				
				// Activate components
				GetComponent<BoxCollider>().isTrigger = true;
				GetComponent<TapGesture>().StateChanged += handleStateChanged;
				GetComponent<BoxCollider>().center += Vector3.forward * 0.3f;
			
				// Se não tem uma camera registrada, pega a camera main.
				if (guiCamera == null) guiCamera = Camera.main;
				
				// Calcula o minimo e o maximo da camera
				cameraMin = guiCamera.ViewportToWorldPoint(new Vector3(0, 0, (Camera.main.transform.position.z - transform.position.z) > 0 ? (Camera.main.transform.position.z - transform.position.z) : (-(Camera.main.transform.position.z - transform.position.z))));
				// Depth is the absolute z distance between the main camera and the list, so both
				// corners lie on the list's plane.
				cameraMax = guiCamera.ViewportToWorldPoint(new Vector3(1, 1, (Camera.main.transform.position.z - transform.position.z) > 0 ? (Camera.main.transform.position.z - transform.position.z) : (-(Camera.main.transform.position.z - transform.position.z))));
				cameraMiddle = GUIUtil.getScreenPosition(ScreenPosition.MiddleCenter, transform.position.z);
				cameraSize = GUIUtil.getScreenSize(transform.position.z);
		}
		
		protected void Start()
		{
				changeHorientation();
		}

		protected void Update()
		{
				if (isEnabled) {
						
						// Faz a gui ressoar quando ela ultrapassar os limites.
						if (isHolding) {
								float x = 0, y = 0;
								Vector3 touchPosition = Camera.main.ScreenToWorldPoint(getTouchPointByCamera());
		
								// Finger moves of 0.01 units or less add nothing. The elastic pull
								// is subtracted from the finger delta, so dragging past an edge
								// meets resistance.
								if (listHorientation == ListHorientation.HORIZONTAL && (Mathf.Abs(touchPosition.x - lastTouch.x) > 0.01f)) {
										x = (touchPosition.x - lastTouch.x) - this.doElasticXEffect();
								} else if (listHorientation == ListHorientation.VERTICAL && (Mathf.Abs(touchPosition.y - lastTouch.y) > 0.01f)) {
										y = (touchPosition.y - lastTouch.y) - this.doElasticYEffect();
								}
		
								transform.position += Vector3.right * x;
								transform.position += Vector3.up * y;
						
								speedX = x;
								speedY = y;
								lastTouch = touchPosition;
						} else {
						
								// Coasting moves by momentum minus the elastic pull each frame.
								transform.position += (speedX - doElasticXEffect()) * Vector3.right;
								transform.position += (speedY - doElasticYEffect()) * Vector3.up;
						
								// Desacelera o movimento se ele já está rodando
								if (speedX != 0) {
										// Momentum loses 10% per frame, for example 1.0, 0.9,
										// 0.81, shrinking geometrically toward zero.
										speedX += (speedX * -0.1f);
								}
						
								if (speedY != 0) {
										speedY += (speedY * -0.1f);
								}
						}
				}
		}

		/// <summary>
		/// Elastic pull along x, zero unless horizontal. A list narrower than the screen is pulled
		/// to the screen centre. A wider one is pulled only when an edge leaves a gap. The result
		/// is gap * deltaTime * 10, for example 0.5 at 60 fps gives about 0.083.
		/// </summary>
		protected float doElasticXEffect()
		{
				
				if (listHorientation != ListHorientation.HORIZONTAL)
						return 0;
				
				float deltaX = 0;
		
				// Se a listar for maior do que a tela, não centraliza ela
				if (collider.bounds.size.x < cameraSize.x) {
						if (Mathf.Abs(transform.position.x - cameraMiddle.x) > 0.01f) {
								deltaX = (transform.position.x - cameraMiddle.x);
						}
				} else if (transform.position.x - (collider.bounds.size.x / 2) > cameraMin.x) {
						deltaX = (transform.position.x - (collider.bounds.size.x / 2) - cameraMin.x);
				} else if (transform.position.x + (collider.bounds.size.x / 2) < cameraMax.x) {
						deltaX = (transform.position.x + (collider.bounds.size.x / 2) - cameraMax.x);
				}
		
				return deltaX * Time.deltaTime * 10f;
		}
		
		/// <summary>
		/// Same rules as doElasticXEffect, along y.
		/// </summary>
		protected float doElasticYEffect()
		{
				if (listHorientation != ListHorientation.VERTICAL)
						return 0;
				
				float deltaY = 0;
		
				// Se a listar for maior do que a tela, não centraliza ela
				if (collider.bounds.size.y < cameraSize.y) {
						if (Mathf.Abs(transform.position.y - cameraMiddle.y) > 0.01f) {
								deltaY = (transform.position.y - cameraMiddle.y);
						}
				} else if (transform.position.y - (collider.bounds.size.y / 2) > cameraMin.y) {
						deltaY = (transform.position.y - (collider.bounds.size.y / 2) - cameraMin.y);
				} else if (transform.position.y + (collider.bounds.size.y / 2) < cameraMax.y) {
						deltaY = (transform.position.y + (collider.bounds.size.y / 2) - cameraMax.y);
				}

				return deltaY * Time.deltaTime * 10f;
		}
		
		/// <summary>
		/// Altera a distancia entre os itens da lista de horizontal para vertical ou vice versa.
		/// </summary>
		public void changeHorientation()
		{
				this.changeListSize();
				
				Vector3 parentSize = GetComponent<BoxCollider>().size;
				
				// The cursor starts one gap inside the left edge (x) or the top edge (y), in local
				// units.
				float x = gap - (parentSize.x / 2);
				float y = (parentSize.y / 2) - gap;
				
				foreach (Transform element in children) {
						if (!element.gameObject.activeSelf) {
								continue;
						}
						
						element.parent = transform;
						
						// Item gestures feed this list's handler, so dragging on an item also
						// scrolls the list; item taps must end within 0.1 s.
						if (element.GetComponent<TapGesture>()) {
								element.GetComponent<TapGesture>().StateChanged += handleStateChanged;
								element.GetComponent<TapGesture>().TimeLimit = 0.1f;
						}

						if (listHorientation == ListHorientation.HORIZONTAL) {
								
								// Example: gap 0.1 and collider width 4 give a start of -1.9. A
								// 1-wide item is centred at -1.4, and the next cursor is at -0.8.
								element.localPosition = new Vector3(x + element.renderer.bounds.size.x / 2, 0, 0);
								x = element.localPosition.x + element.renderer.bounds.size.x / 2 + gap;
								y = 0;
								
						} else {
								
								// Same as the horizontal layout, stepping downward from the top
								// edge.
								element.localPosition = new Vector3(0, y - element.renderer.bounds.size.y / 2, 0);
								x = 0;
								y = element.localPosition.y - element.renderer.bounds.size.y / 2 - gap;
						}

				}
				
				// Posiciona a gui na tela coforme foi passado
				if (listHorientation == ListHorientation.HORIZONTAL) {
						// Horizontal lists anchor to the middle-left, vertical lists to the top
						// centre.
						transform.position = GUIUtil.getObjectPosition(gameObject, ScreenPosition.MiddleLeft, transform.position.z, false);
				} else {
						transform.position = GUIUtil.getObjectPosition(gameObject, ScreenPosition.TopCenter, transform.position.z, false);
				}
		}
		
		/// <summary>
		/// Altera o tamanho da lista item, conforme os itens que foram adicionados.
		/// </summary>
		public void changeListSize()
		{
				// Along the list axis the size accumulates per item; across it, the largest item
				// wins, starting from gap. Example, horizontal with gap 0.1 and widths 1 and 2:
				// 0.1 + 1.1 + 2.1 = 3.3.
				float x = 0;
				float y = 0;
				float width = gap;
				float height = gap;
		
				foreach (Transform element in children) {
						
						if (!element.gameObject.activeSelf) {
								continue;
						}
						
						// Active children are detached here and re-attached by changeHorientation.
						element.parent = null;
						
						if (listHorientation  == ListHorientation.HORIZONTAL) {
								
								x = element.renderer.bounds.size.x + gap;
								y = 0;
								width += x;
								height = element.renderer.bounds.size.y > height ? element.renderer.bounds.size.y : height;
								
						} else {
								
								x = 0;
								y = element.renderer.bounds.size.y + gap;
								width = element.renderer.bounds.size.x > width ? element.renderer.bounds.size.x : width;
								height += y;
						}
				}
				// Collider depth is always 0.2.
				GetComponent<BoxCollider>().size = new Vector3(width, height, 0.2f);
				
				// Atualiza a posicio depois do ajuste de tamanho
				if (screenPosition != ScreenPosition.None) {
						gameObject.transform.position = GUIUtil.getObjectPosition(gameObject, screenPosition, 0, true);
				}
				
				gameObject.transform.position += new Vector3(paddingLeft, -paddingTop, 0);
		}
		
		/// <summary>
		/// Retorna o posição do touchda mãe.
		/// </summary>
		/// <returns>The touch point by camera.</returns>
		protected Vector3 getTouchPointByCamera()
		{
				// Reads the first touch; Input.touches is empty without one and indexing it
				// throws, so call this only during a touch. The z is the camera distance, so
				// ScreenToWorldPoint lands on the list's plane.
				Vector3 touchPosition = Vector3.zero;
				
				// Mobile
				touchPosition = Input.touches[0].position;
				
				touchPosition.z = Mathf.Abs(transform.position.z - Camera.mainCamera.transform.position.z);
				
				return touchPosition;
		}

		/// <summary>
		/// Began starts drag tracking at the touch point. Recognised, cancelled or failed ends it
		/// and hands over to momentum.
		/// </summary>
		protected virtual void handleStateChanged(object sender, GestureStateChangeEventArgs e)
		{
				if (e.State == Gesture.GestureState.Began) {
						lastTouch = Camera.main.ScreenToWorldPoint(getTouchPointByCamera());
						isHolding = true;
				} else if (e.State == Gesture.GestureState.Recognized || e.State == Gesture.GestureState.Cancelled || e.State == Gesture.GestureState.Failed) {
						isHolding = false;
				}
		}
}
