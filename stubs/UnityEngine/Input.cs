// Stand-in for UnityEngine.Input and Touch (the Unity engine, which no registry serves): the
// touches of this frame, which the host sets before each step.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }

		/// <summary>The host's part: the touches that this frame sees.</summary>
		public static void SetTouches(params Touch[] touches) { current = touches; }
	}
}
