// Stand-in for UnityEngine.Object (the Unity engine, which no registry serves): names, Destroy
// (at the end of the current phase, as Unity does), Instantiate (a copy of the whole object tree,
// references inside it pointed at the copies) and Unity's null comparison of destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		/// <summary>
		/// Two different destroyed objects compare equal here, while Unity counts a destroyed
		/// object equal to null but not to another destroyed one.
		/// </summary>
		public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		/// <summary>
		/// Reference identity only, while Unity's Equals also counts a destroyed object equal to
		/// null.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Only the name, while Unity adds the type in brackets.
		/// </summary>
		public override string ToString() { return name; }

		public static void Destroy(Object obj)
		{
			if (obj) Host.destroyQueue.Add(obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Host.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t) found.Add(t);
			return found.ToArray();
		}

		/// <summary>Copies a GameObject's tree, or a component's object returning the copy's component.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyObject(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, pair.Value, map);
			Host.AwakeTree(copy);
			return map[original];
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			if (parent != null) copy.transform.SetParentLocal(parent);
			foreach (Component c in source.components) {
				if (c is Transform) continue;
				Component made = (Component)Activator.CreateInstance(c.GetType());
				made.owner = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Transform child in source.transform.children)
				CopyObject(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute)))
						f.SetValue(to, Remap(f.GetValue(from), map));
			((Component)to).Copied();
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) {
				Array made = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) made.SetValue(Remap(array.GetValue(i), map), i);
				return made;
			}
			if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0])) {
				IList made = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) made.Add(Remap(item, map));
				return made;
			}
			// Any other reference, such as a list of numbers, stays shared by the original and the
			// copy, while Unity's Instantiate gives the copy its own.
			return value;
		}
	}
}
