// Stand-in for TouchScript's gestures (TouchScript, which no registry serves): a TapGesture turns
// Began when a touch begins on its object's collider (the nearest hit of a ray from the main
// camera), then Recognized when the touch ends within TimeLimit, or Failed when later.
using System;
using UnityEngine;

namespace TouchScript.Events
{
	public class GestureStateChangeEventArgs : EventArgs
	{
		public Gestures.Gesture.GestureState State { get; private set; }

		public GestureStateChangeEventArgs(Gestures.Gesture.GestureState state)
		{
			State = state;
		}
	}
}

namespace TouchScript.Gestures
{
	public class Gesture : MonoBehaviour
	{
		public enum GestureState { Possible, Began, Changed, Ended, Cancelled, Failed, Recognized }

		GestureState state;
		public GestureState State { get { return state; } }
		public event EventHandler<Events.GestureStateChangeEventArgs> StateChanged;

		protected void setState(GestureState value)
		{
			state = value;
			if (StateChanged != null) StateChanged(this, new Events.GestureStateChangeEventArgs(value));
		}
	}

	public class TapGesture : Gesture
	{
		public float TimeLimit = float.PositiveInfinity;
		float beganAt;

		void Update()
		{
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Began && Hits(touch.position)) {
					beganAt = Time.time;
					setState(GestureState.Began);
				} else if (State == GestureState.Began && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)) {
					setState(Time.time - beganAt <= TimeLimit ? GestureState.Recognized : GestureState.Failed);
					setState(GestureState.Possible);
				}
			}
		}

		bool Hits(Vector2 position)
		{
			RaycastHit hit;
			return Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(position), out hit) && hit.transform == transform;
		}
	}
}
