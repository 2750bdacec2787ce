// Stand-in for UnityEngine's built-in components, plain: lights, audio that sounds nothing,
// placeholder animation clips with a length, box physics with Rigidbody motion, OnCollisionEnter
// and RaycastAll, a pinhole camera, renderers and particles that draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1, pitch = 1;
		[NonSerialized] bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		/// <summary>
		/// This stub neither sounds the clip nor changes isPlaying, whereas Unity plays the clip
		/// once.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public class AudioListener : Behaviour { }

	public class AnimationClip : Object {
		public float length;
	}

	public class AnimationState {
		internal AnimationClip clip;
		internal string name;
		public float speed = 1;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour {
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		[NonSerialized] AnimationState current;
		[NonSerialized] float startTime;

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip, name = newName }; }
		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }

		public bool Play(string animation) {
			current = this[animation];
			startTime = Time.time;
			return current != null;
		}
		/// <summary>
		/// Here the new animation replaces the old at once with no blend, unlike Unity, which fades
		/// over 0.3 seconds by default.
		/// </summary>
		public void CrossFade(string animation) { Play(animation); }
		public void Stop() { current = null; }
		public bool IsPlaying(string name) {
			return current != null && current.name == name && (Time.time - startTime) * current.speed < current.length;
		}

		internal override void CopyFrom(Component original) {
			foreach (AnimationState s in ((Animation)original).states.Values) AddClip(s.clip, s.name);
		}
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;

		internal bool Overlaps(BoxCollider other) {
			Vector3 d = transform.position - other.transform.position, e = Extents() + other.Extents();
			return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
		}
		internal Vector3 Extents() {
			Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
			return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
		}
	}

	public class CharacterController : Collider {
		/// <summary>
		/// This stub moves straight through everything, unlike Unity's CharacterController, which
		/// stops or slides against colliders.
		/// </summary>
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }
	}

	public class Collision {
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public class Rigidbody : Component {
		public bool useGravity = true;
		public bool freezeRotation;
		public Vector3 velocity;
		// A force at Unity's default fixed step of 0.02 s on a mass of 1.
		public void AddForceAtPosition(Vector3 force, Vector3 position) { velocity = velocity + force * 0.02f; }
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<long> ignored = new HashSet<long>();
		static HashSet<string> touching = new HashSet<string>();

		public static void IgnoreLayerCollision(int layer1, int layer2) {
			ignored.Add(Math.Min(layer1, layer2) * 64L + Math.Max(layer1, layer2));
		}
		static bool Ignored(int a, int b) { return ignored.Contains(Math.Min(a, b) * 64L + Math.Max(a, b)); }

		static List<BoxCollider> Boxes() {
			List<BoxCollider> boxes = new List<BoxCollider>();
			foreach (GameObject go in World.objects) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is BoxCollider && ((BoxCollider)c).enabled) boxes.Add((BoxCollider)c);
			}
			return boxes;
		}

		// Moves the rigidbodies and sends OnCollisionEnter when one's box starts touching another.
		internal static void Step() {
			float dt = Time.deltaTime;
			List<BoxCollider> boxes = Boxes();
			HashSet<string> now = new HashSet<string>();
			foreach (GameObject go in World.objects.ToArray()) {
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body == null || !go.activeInHierarchy) continue;
				if (body.useGravity) body.velocity = body.velocity + gravity * dt;
				go.transform.position = go.transform.position + body.velocity * dt;
				BoxCollider own = go.GetComponent<BoxCollider>();
				if (own == null) continue;
				foreach (BoxCollider other in boxes) {
					if (other.gameObject == go || Ignored(go.layer, other.gameObject.layer) || !own.Overlaps(other)) continue;
					string pair = own.GetHashCode() + ":" + other.GetHashCode();
					now.Add(pair);
					if (!touching.Contains(pair)) go.SendMessage("OnCollisionEnter", new Collision { collider = other }, SendMessageOptions.DontRequireReceiver);
				}
			}
			touching = now;
		}

		/// <summary>
		/// Only enabled box colliders on active objects are tested. A box that holds the ray's
		/// origin counts as a hit at distance 0, which Unity's RaycastAll does not report.
		/// </summary>
		public static RaycastHit[] RaycastAll(Ray ray) {
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (BoxCollider box in Boxes()) {
				Vector3 c = box.transform.position, e = box.Extents();
				float near = 0, far = float.MaxValue;
				float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
				float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] h = { e.x, e.y, e.z };
				for (int i = 0; i < 3 && near <= far; i++) {
					if (Math.Abs(d[i]) < 1e-6f) {
						if (Math.Abs(o[i]) > h[i]) near = float.MaxValue;
						continue;
					}
					float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far) hits.Add(new RaycastHit { collider = box, distance = near, point = ray.origin + ray.direction * near });
			}
			return hits.ToArray();
		}
	}

	public class Camera : Behaviour {
		// A 60 degree vertical field of view over the 1280 x 720 screen.
		static float Focal { get { return Screen.height / 2f / (float)Math.Tan(Math.PI / 6); } }

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(Screen.width / 2f + p.x / p.z * Focal, Screen.height / 2f + p.y / p.z * Focal, p.z);
		}
		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 d = new Vector3((position.x - Screen.width / 2f) / Focal, (position.y - Screen.height / 2f) / Focal, 1);
			return new Ray(transform.position, transform.rotation * d);
		}
	}

	public class Material {
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		[NonSerialized] Material instance = new Material();
		public Material material { get { return instance; } set { instance = value; } }
	}

	public class ParticleEmitter : Component {
		public void Emit() { }
	}

	public class ParticleSystem : Component {
		/// <summary>
		/// This stub emits nothing, whereas in Unity this starts the system's particles.
		/// </summary>
		public void Play() { }
	}
}
