// Stand-in for Unity's scene components (Camera, Light, renderers, colliders, Physics, Animator, AudioSource, NavMeshAgent): state only, nothing is drawn, simulated or heard (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public int cullingMask = -1;

		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in FindObjectsOfType(typeof(Camera)))
				{
					if (c.gameObject.tag == "MainCamera") return c;
					// When no camera is tagged MainCamera, this stub returns the first camera it
					// finds, while Unity returns null.
					first ??= c;
				}
				return first;
			}
		}

		// There is no projection: screen and world points are the same.
		public Vector3 ScreenToWorldPoint(Vector3 p) => p;
		public Vector3 WorldToScreenPoint(Vector3 p) => p;
		public Vector3 WorldToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
		public Vector3 ViewportToWorldPoint(Vector3 p) => new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
		public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, p.y, 0), Vector3.forward);
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public class Renderer : Component
	{
		Material mat;
		public Material material { get => mat ??= new Material(); set => mat = value; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public bool flipX;
	}

	public class ParticleSystemRenderer : Renderer { }

	public class Collider : Component
	{
		public bool enabled = true;
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
		/// <summary>
		/// This always misses here, while Unity tests the ray against this collider.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { hit = default; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds => new Bounds(transform.position + center, size);
	}

	public static class Physics
	{
		/// <summary>
		/// Every overload always misses here, while Unity casts against the scene's colliders.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default; return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { hit = default; return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { hit = default; return false; }
	}

	public struct AnimatorStateInfo { }

	public class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		internal string state;
		public void Play(string stateName) => state = stateName;
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, spatialBlend;
		public bool loop, playOnAwake = true, ignoreListenerVolume;
		bool playing, paused;
		float endTime, oneShotEnd;

		static float Length(AudioClip c) => c == null || c.frequency <= 0 ? 0 : (float)c.samples / c.frequency;
		public bool isPlaying => (playing && !paused && (loop || Time.time < endTime)) || Time.time < oneShotEnd;
		public void Play() { playing = true; paused = false; endTime = Time.time + Length(clip); }
		public void Stop() { playing = false; paused = false; }
		public void Pause() => paused = true;
		public void UnPause() => paused = false;
		public void PlayOneShot(AudioClip c) { if (c != null) oneShotEnd = Math.Max(oneShotEnd, Time.time + Length(c)); }
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		public Vector3 destination;
		public bool hasPath;
		/// <summary>
		/// This stub returns true and sets hasPath at once, while Unity computes the path over
		/// later frames and fails when the agent is not on a NavMesh.
		/// </summary>
		public bool SetDestination(Vector3 target) { destination = target; return hasPath = true; }
		public void ResetPath() => hasPath = false;
	}
}
