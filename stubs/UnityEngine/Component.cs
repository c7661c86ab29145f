// Stand-in for UnityEngine.Component, Behaviour, MonoBehaviour and Transform (the Unity engine,
// which no registry serves): the component shortcuts (renderer, collider, audio, animation, null
// where absent), coroutines, and a transform hierarchy of positions that keeps the world position
// when the parent changes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;
		[NonSerialized] internal bool awoken, started;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }

		/// <summary>The frame loop's clip phase: stand-in components that play over time advance here.</summary>
		internal virtual void Tick(float deltaTime) { }

		/// <summary>Called on a copy made by Instantiate, for state that must not be shared.</summary>
		internal virtual void Copied() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = (IEnumerator)Host.FindMessage(GetType(), methodName).Invoke(this, null);
			return Host.StartCoroutine(this, routine, methodName);
		}

		/// <summary>Stops only the coroutines that were started by this name, as Unity does.</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Host.coroutines)
				if (c.owner == this && c.methodName == methodName) c.done = true;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return ReferenceEquals(parentTransform, null) ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = ReferenceEquals(parentTransform, null) ? value : value - parentTransform.position; }
		}

		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				SetParentLocal(value);
				position = world;
			}
		}

		internal void SetParentLocal(Transform value)
		{
			if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
			parentTransform = value;
			if (!ReferenceEquals(value, null)) value.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Turns a direction by this transform's rotation about z (the only one a 2D scene uses).</summary>
		public Vector3 TransformDirection(Vector3 direction)
		{
			float angle = rotation.eulerAngles.z * Mathf.Deg2Rad;
			return new Vector3(direction.x * Mathf.Cos(angle) - direction.y * Mathf.Sin(angle), direction.x * Mathf.Sin(angle) + direction.y * Mathf.Cos(angle), direction.z);
		}
	}
}
