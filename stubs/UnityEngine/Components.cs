// Stand-in for the Unity engine (a whole engine is not rebuilt): cameras, animation, sound,
// colliders, renderers and ray casts, as plain records of state.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main => Engine.objects.Find(go => go.tag == "MainCamera" && go.camera && go.camera.enabled)?.camera;
		public float fieldOfView = 60;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;
	}

	/// <summary>Remembers the clip playing; there is nothing to animate.</summary>
	public class Animation : Behaviour
	{
		public string playing;

		public void CrossFade(string animation, float fadeLength) => playing = animation;
		public void Play(string animation) => playing = animation;
	}

	public class AudioClip : Object { }

	/// <summary>Prints what it plays; there is no sound.</summary>
	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip) => System.Console.WriteLine("PlayOneShot " + clip.name);
	}

	/// <summary>Every collider is taken as a sphere around its object.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual float reach => 0;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override float reach => System.MathF.Max(size.x, System.MathF.Max(size.y, size.z)) / 2;
	}

	/// <summary>Moves over flat ground at y = 0 and through everything else.</summary>
	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		internal override float reach => radius;

		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			if (p.y < 0) p.y = 0;
			transform.position = p;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
		public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out Vector2 offset) ? offset : Vector2.zero;
		public override string ToString() => string.Join(" ", offsets);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider that the ray meets within distance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			foreach (GameObject go in Engine.objects)
				foreach (Component c in go.components)
				{
					if (!(c is Collider collider) || !collider.enabled) continue;
					Vector3 toCentre = go.transform.position - origin;
					float along = Vector3.Dot(toCentre, direction);
					float miss = toCentre.sqrMagnitude - along * along, r = collider.reach;
					if (miss > r * r) continue;
					float at = along - System.MathF.Sqrt(r * r - miss);
					if (at < 0 || at > distance) continue;
					distance = at;
					hitInfo = new RaycastHit { collider = collider };
				}
			return hitInfo.collider != null;
		}
	}
}
