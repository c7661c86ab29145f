// Stand-in for UnityEngine's PlayerPrefs, Application, Debug and the script attributes (the Unity
// engine, which no registry serves).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		/// <summary>Every key and value (int or string); the host reads and writes the prefs file from it.</summary>
		public static readonly SortedDictionary<string, object> All = new SortedDictionary<string, object>(StringComparer.Ordinal);

		public static int GetInt(string key, int defaultValue = 0) { return All.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { All[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return All.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { All[key] = value; }
	}

	public static class Application
	{
		/// <summary>At the end of the frame every scene object is destroyed and the host builds scene n.</summary>
		public static void LoadLevel(int index) { Host.pendingLevel = index; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
		public static void DrawRay(Vector3 start, Vector3 direction, Color color = default(Color)) { }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true)]
	public abstract class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type[] types;
		public RequireComponent(Type type, Type type2 = null) { types = new[] { type, type2 }; }
	}
}
