using System;
using System.Collections.Generic;

/// <summary>
/// Delivers a message to the listeners of its name.
/// </summary>
public static class MessageDispatcher
{
	public delegate void MessageHandler<T>(T message) where T : Message;

	private static Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

	public static void AddListener<T>(string name, MessageHandler<T> handler) where T : Message
	{
		if (!listeners.ContainsKey(name)) {
			listeners[name] = new List<Delegate>();
		}
		listeners[name].Add(handler);
	}

	public static void RemoveListener<T>(string name, MessageHandler<T> handler) where T : Message
	{
		if (listeners.ContainsKey(name)) {
			listeners[name].Remove(handler);
		}
	}

	/// <summary>
	/// Delivers to the listeners there were when it began, so a listener may remove itself meanwhile.
	/// </summary>
	public static void Broadcast<T>(T message, DispatcherMode mode) where T : Message
	{
		List<Delegate> handlers;
		if (!listeners.TryGetValue(message.name, out handlers) || handlers.Count == 0) {
			if (mode == DispatcherMode.REQUIRE_LISTENER) {
				throw new InvalidOperationException("No listener for " + message.name);
			}
			return;
		}
		foreach (Delegate handler in handlers.ToArray()) {
			((MessageHandler<T>)handler)(message);
		}
	}
}
