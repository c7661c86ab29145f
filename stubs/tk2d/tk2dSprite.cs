// Stand-in for 2D Toolkit's sprites (tk2d, which no registry serves): a sprite remembers the name
// it shows and its colour; an animated sprite plays the clips that the scene gives it (loop or
// once) as time goes, and calls animationCompleteDelegate when a once clip ends; with playAutomatically
// it plays its default clip when it starts. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	/// <summary>The name of the sprite shown (the stand-in's own field).</summary>
	public string spriteName;

	public void SetSprite(string name) { spriteName = name; }
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text;
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string name;
	public float length;
	public WrapMode wrapMode;
	/// <summary>Where the art of the clip's last frame stands from the object (the stand-in's own field).</summary>
	public Vector3 offset;
	public override string ToString() { return name; }
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	public AnimationCompleteDelegate animationCompleteDelegate;
	public List<tk2dSpriteAnimationClip> clips;
	/// <summary>The clip that Play() plays.</summary>
	public int clipId;
	/// <summary>Plays the clip clipId when the sprite starts.</summary>
	public bool playAutomatically;
	int current = -1;
	float clipTime;
	bool playing, paused;

	public tk2dSpriteAnimationClip CurrentClip { get { return current < 0 ? null : clips[current]; } }
	public bool Paused { get { return paused; } }

	/// <summary>The stand-in's way to give the sprite a clip, as the scene would.</summary>
	public tk2dSpriteAnimationClip AddClip(string name, float length, bool loop = true, float offsetX = 0)
	{
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip { name = name, length = length, offset = new Vector3(offsetX, 0, 0), wrapMode = loop ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once };
		clips.Add(clip);
		return clip;
	}

	void Start() { if (playAutomatically) Play(); }

	public void Play() { Play(clips[clipId].name); }

	public void Play(string name)
	{
		current = clips.FindIndex(c => c.name == name);
		if (current < 0) Debug.Log(gameObject.name + " has no clip " + name);
		clipTime = 0;
		playing = current >= 0;
		paused = false;
	}

	public void Stop() { playing = false; }
	public void Pause() { paused = true; }
	public void Resume() { paused = false; }

	/// <summary>The local bounds of the frame shown: its offset and the art's size.</summary>
	public Bounds GetBounds() { return new Bounds(CurrentClip == null ? Vector3.zero : CurrentClip.offset, renderer.size); }

	internal override void Tick(float deltaTime)
	{
		if (!playing || paused) return;
		clipTime += deltaTime;
		if (clipTime < CurrentClip.length || CurrentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop) return;
		playing = false;
		if (animationCompleteDelegate != null) animationCompleteDelegate(this, current);
	}
}
