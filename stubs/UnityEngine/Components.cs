// Stands in for the Unity engine: cameras, renderers, lights, particles, sound, animation and
// terrain. They hold their values; sound and animation write a line for what they start.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool playOnAwake = true;
		float startedAt = -1;

		/// <summary>True from Play until the clip's length has passed (in real time) or Stop.</summary>
		public bool isPlaying
		{
			get { return clip != null && startedAt >= 0 && Time.realtime - startedAt < clip.length; }
		}

		public void Play()
		{
			startedAt = Time.realtime;
			Console.WriteLine("sound: " + gameObject.name + " plays " + (clip == null ? "nothing" : clip.name));
		}

		public void Stop() { startedAt = -1; }

		public void PlayOneShot(AudioClip clip)
		{
			Console.WriteLine("sound: " + gameObject.name + " plays " + (clip == null ? "nothing" : clip.name) + " once");
		}
	}

	public class AnimationState
	{
		public float time;
		public float length;
	}

	public class Animation : Behaviour
	{
		/// <summary>The clip that Play without a name plays.</summary>
		public string clip;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		public void AddClip(string name, float length)
		{
			states[name] = new AnimationState { length = length };
			if (clip == null)
				clip = name;
		}

		public AnimationState this[string name]
		{
			get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; }
		}

		public void Play() { Play(clip); }

		public void Play(string animation)
		{
			playing = null;
			CrossFade(animation, 0);
		}

		/// <summary>Switches to the clip, from its start, unless it is already playing.</summary>
		public void CrossFade(string animation, float fadeLength)
		{
			if (playing == animation)
				return;
			if (!states.ContainsKey(animation))
			{
				Debug.LogError("animation " + animation + " not found on " + gameObject.name);
				return;
			}
			playing = animation;
			states[animation].time = 0;
			Console.WriteLine("animation: " + gameObject.name + " plays " + animation);
		}
	}

	public class Terrain : Behaviour
	{
		public float basemapDistance = 1000;

		/// <summary>Its extent from its position along x, y and z; the ground is its top face at the position's height.</summary>
		public Vector3 size;

		public static Terrain activeTerrain
		{
			get { return Engine.Objects().Select(go => go.GetComponent<Terrain>()).FirstOrDefault(t => t != null); }
		}
	}
}
