// Stand-in for Unity's renderers, particles, audio and legacy animation (the Unity engine, which
// no registry serves). Nothing is drawn or heard: each keeps its state (what played last, volume,
// emission), a renderer has a size the scene sets, and an animation clip sends its end message to
// the object when it ends, as a Unity animation event would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		/// <summary>The art's size (the stand-in's own field: missing art is a blank of this size).</summary>
		public Vector3 size = Vector3.one;

		public Bounds bounds {
			get {
				Vector3 scale = transform.localScale;
				return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(scale.x), size.y * Mathf.Abs(scale.y), size.z * Mathf.Abs(scale.z)));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool enableEmission = true;
		public bool isPlaying, isPaused;

		public void Play(bool withChildren = true) { isPlaying = true; isPaused = false; }
		public void Pause() { isPaused = true; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool playOnAwake = true;
		public bool isPlaying;
		/// <summary>The clip that this source played last, by Play or PlayOneShot.</summary>
		public AudioClip lastPlayed;

		void Awake() { if (playOnAwake && clip) Play(); }

		public void Play() { isPlaying = true; lastPlayed = clip; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { lastPlayed = oneShot; }
	}

	public class AnimationState
	{
		public string name;
		public float length;
		public float speed = 1;
		public float time;
		/// <summary>The message sent to the object when the clip ends.</summary>
		public string endMessage;
		internal bool playing;
		public override string ToString() { return name; }
	}

	public class Animation : Behaviour
	{
		public List<AnimationState> clips = new List<AnimationState>();

		public AnimationState this[string name] { get { return clips.Find(c => c.name == name); } }

		/// <summary>The stand-in's way to give the object a clip, as the scene would.</summary>
		public AnimationState AddClip(string name, float length, string endMessage)
		{
			AnimationState state = new AnimationState { name = name, length = length, endMessage = endMessage };
			clips.Add(state);
			return state;
		}

		/// <summary>Plays the default (first) clip from its start.</summary>
		public void Play()
		{
			clips[0].time = 0;
			clips[0].playing = true;
		}

		internal override void Tick(float deltaTime)
		{
			foreach (AnimationState state in clips.ToArray()) {
				if (!state.playing) continue;
				state.time += deltaTime * state.speed;
				if (state.time < state.length) continue;
				state.playing = false;
				if (!string.IsNullOrEmpty(state.endMessage)) gameObject.SendMessage(state.endMessage);
			}
		}

		internal override void Copied()
		{
			clips = clips.ConvertAll(c => new AnimationState { name = c.name, length = c.length, speed = c.speed, endMessage = c.endMessage });
		}
	}
}
