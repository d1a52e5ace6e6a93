// Stand-ins for Unity's Animator, AudioSource, Camera, renderers and materials. Nothing is drawn,
// played or animated: each keeps the state the scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, float> floats = new Dictionary<string, float>();
		string state = string.Empty;

		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; } = true;

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.ContainsKey(name) && bools[name]; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.ContainsKey(name) ? floats[name] : 0f; }

		/// <summary>
		/// Only Play sets the state that IsName checks; unlike a real Animator, parameters set here
		/// never cause transitions.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }

		public void Stop() { }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(state); }

		internal override void AfterClone()
		{
			bools = new Dictionary<string, bool>(bools);
			floats = new Dictionary<string, float>(floats);
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string state;

		internal AnimatorStateInfo(string state) { this.state = state; }

		public bool IsName(string name) { return state == name; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float pitch { get; set; } = 1f;
		public float volume { get; set; } = 1f;
		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;

		public static Camera main
		{
			get
			{
				// Only the first active object tagged MainCamera is checked, whether its Camera is
				// enabled or not; Unity returns the first enabled Camera with that tag.
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
	}

	public class Material : Object
	{
		internal Dictionary<string, object> values = new Dictionary<string, object>();

		public void SetFloat(string name, float value) { values[name] = value; }
		public void SetColor(string name, Color value) { values[name] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material[] materials { get; set; } = { new Material() };

		internal override void AfterClone()
		{
			Material[] copies = new Material[materials.Length];
			for (int i = 0; i < copies.Length; i++) copies[i] = new Material { values = new Dictionary<string, object>(materials[i].values) };
			materials = copies;
		}
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }
}
