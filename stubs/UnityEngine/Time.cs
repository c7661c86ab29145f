// Stand-in for UnityEngine.Time, the coroutine yields and Coroutine (the Unity engine, which no
// registry serves). timeScale scales deltaTime, time and WaitForSeconds.
using System.Collections;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal int lastFrame;
		internal float resumeAt;
	}
}
