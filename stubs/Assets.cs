// Stand-in for the Unity engine's assets and media components. Nothing is heard or drawn: a sound
// plays for its clip's length and is logged, a material keeps the values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
	public class ScriptableObject : Object { }

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool playing;
		float startTime;

		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startTime < clip.length); } }

		public void Play() {
			playing = true;
			startTime = Time.time;
			Debug.Log("[audio] " + gameObject.name + " plays " + (clip == null ? "nothing" : clip.name) + (loop ? " on a loop" : string.Empty));
		}

		public void Stop() { playing = false; }
	}

	/// <summary>Nothing is drawn here, so no particles are made or removed.</summary>
	public class ParticleSystem : Component
	{
		public void Play() { }

		public void Stop() { }

		public void Clear() { }
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Material
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Texture mainTexture;

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

		public float GetFloat(string propertyName) {
			float value;
			return floats.TryGetValue(propertyName, out value) ? value : 0;
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value, float inTangent, float outTangent) {
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
	}

	public class Collider : Component { }

	public class Collider2D : Behaviour { }

	/// <summary>An axis-aligned box around the object's world position, scaled with it.</summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 center;

		internal bool Overlaps(BoxCollider2D other) {
			Vector3 s1 = transform.lossyScale, s2 = other.transform.lossyScale;
			Vector3 p1 = transform.position, p2 = other.transform.position;
			float dx = (p1.x + center.x * s1.x) - (p2.x + other.center.x * s2.x);
			float dy = (p1.y + center.y * s1.y) - (p2.y + other.center.y * s2.y);
			return System.Math.Abs(dx) * 2 < System.Math.Abs(size.x * s1.x) + System.Math.Abs(other.size.x * s2.x)
				&& System.Math.Abs(dy) * 2 < System.Math.Abs(size.y * s1.y) + System.Math.Abs(other.size.y * s2.y);
		}
	}
}
