// Stand-in for the Unity engine: meshes, renderers, colliders, raycasts, the camera and the character controller.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Color32[] colors32 = new Color32[0];
		public Vector3[] normals = new Vector3[0];

		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors32 = new Color32[0]; normals = new Vector3[0]; }

		/// <summary>Each vertex takes the normal of the faces it belongs to.</summary>
		public void RecalculateNormals()
		{
			normals = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				Vector3 n = Vector3.Cross(vertices[triangles[i + 1]] - vertices[triangles[i]], vertices[triangles[i + 2]] - vertices[triangles[i]]);
				for (int k = 0; k < 3; k++) normals[triangles[i + k]] = (normals[triangles[i + k]] + n).normalized;
			}
		}
	}

	public class MeshFilter : Component
	{
		Mesh meshData;
		public Mesh mesh { get { return meshData; } set { meshData = value; } }
		public Mesh sharedMesh { get { return meshData; } set { meshData = value; } }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Renderer : Behaviour
	{
		Material shared;
		/// <summary>This renderer's own material, made on first use.</summary>
		public Material material { get { return shared ?? (shared = new Material()); } set { shared = value; } }
		public Material sharedMaterial { get { return shared; } set { shared = value; } }
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Animator : Behaviour { }

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name;
		/// <summary>The transforms added with AddMixingTransform, and whether each is recursive.</summary>
		public List<KeyValuePair<Transform, bool>> mixingTransforms = new List<KeyValuePair<Transform, bool>>();
		public void AddMixingTransform(Transform mix, bool recursive) { mixingTransforms.Add(new KeyValuePair<Transform, bool>(mix, recursive)); }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { name = newName }; }
		/// <summary>The state of the named clip, or null.</summary>
		public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }
	}

	public class ParticleSystem : Component
	{
		bool emitting = true;
		public struct EmissionModule
		{
			internal ParticleSystem system;
			public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
		}
		public EmissionModule emission { get { return new EmissionModule { system = this }; } }
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public bool freezeRotation;
	}

	public class Collider : Behaviour
	{
		/// <summary>The nearest hit of the ray within maxDistance on this collider, if any.</summary>
		internal virtual bool Raycast(Ray ray, float maxDistance, out RaycastHit hit) { hit = new RaycastHit(); return false; }
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		/// <summary>Front faces only, where the object stands; a face is front when its corners turn clockwise seen from the ray.</summary>
		internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = maxDistance };
			bool found = false;
			if (sharedMesh == null) return false;
			// Tested where the mesh stands: a step of d along the ray there is d along it in the world.
			Vector3 origin = transform.InverseTransformPoint(ray.origin);
			ray = new Ray { origin = origin, direction = transform.InverseTransformPoint(ray.origin + ray.direction) - origin };
			Vector3[] v = sharedMesh.vertices;
			int[] t = sharedMesh.triangles;
			for (int i = 0; i + 2 < t.Length; i += 3)
			{
				Vector3 a = v[t[i]], e1 = v[t[i + 1]] - a, e2 = v[t[i + 2]] - a;
				Vector3 n = Vector3.Cross(e1, e2);
				float facing = Vector3.Dot(ray.direction, n);
				if (facing >= 0) continue;
				float d = Vector3.Dot(a - ray.origin, n) / facing;
				if (d < 0 || d > hit.distance) continue;
				Vector3 p = ray.GetPoint(d) - a;
				float e1e1 = Vector3.Dot(e1, e1), e1e2 = Vector3.Dot(e1, e2), e2e2 = Vector3.Dot(e2, e2), pe1 = Vector3.Dot(p, e1), pe2 = Vector3.Dot(p, e2);
				float den = e1e1 * e2e2 - e1e2 * e1e2, s = (pe1 * e2e2 - pe2 * e1e2) / den, r = (pe2 * e1e1 - pe1 * e1e2) / den;
				if (s < -1e-5f || r < -1e-5f || s + r > 1 + 1e-5f) continue;
				hit = new RaycastHit { point = transform.TransformPoint(ray.GetPoint(d)), normal = (transform.rotation * n).normalized, distance = d, collider = this };
				found = true;
			}
			return found;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Quaternion back = Quaternion.Inverse(transform.rotation);
			Vector3 o = back * (ray.origin - transform.TransformPoint(center)), dir = back * ray.direction;
			Vector3 half = Vector3.Scale(size, transform.lossyScale) / 2;
			float near = 0, far = maxDistance;
			int axis = -1;
			for (int k = 0; k < 3; k++)
			{
				if (Math.Abs(dir[k]) < 1e-8f)
				{
					if (Math.Abs(o[k]) > half[k]) return false;
					continue;
				}
				float t1 = (-half[k] - o[k]) / dir[k], t2 = (half[k] - o[k]) / dir[k];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > near) { near = t1; axis = k; }
				if (t2 < far) far = t2;
				if (near > far) return false;
			}
			if (axis < 0) return false;
			Vector3 n = Vector3.zero;
			n[axis] = -Mathf.Sign(dir[axis]);
			hit = new RaycastHit { point = ray.GetPoint(near), normal = transform.rotation * n, distance = near, collider = this };
			return true;
		}
	}

	public static class Physics
	{
		/// <summary>The nearest enabled collider of an active object; the character controller is not hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) { return Cast(ray, maxDistance, null, out hitInfo); }

		internal static bool Cast(Ray ray, float maxDistance, GameObject ignore, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (GameObject go in Host.SceneObjects())
			{
				if (!go.activeInHierarchy || go == ignore || (ignore != null && go.transform.root == ignore.transform)) continue;
				foreach (Collider c in go.components.OfType<Collider>())
				{
					if (c.enabled && c.Raycast(ray, maxDistance, out RaycastHit h))
					{
						hitInfo = h;
						maxDistance = h.distance;
						found = true;
					}
				}
			}
			return found;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }

		/// <summary>A perspective ray through a pixel of the screen, counted from the bottom left.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float x = (2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height;
			float y = (2 * position.y / Screen.height - 1) * tan;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 point, normal, moveDirection;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	/// <summary>
	/// An upright capsule moved by Move and stopped by colliders, probed with rays: down and up from
	/// the centre, sideways at the feet, middle and head.
	/// </summary>
	public class CharacterController : Collider
	{
		public float height = 2;
		public float radius = 0.5f;
		public float slopeLimit = 45;
		public float stepOffset = 0.3f;
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		public Vector3 velocity { get; private set; }
		HashSet<Collider> touching = new HashSet<Collider>(), touched = new HashSet<Collider>();

		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			collisionFlags = CollisionFlags.None;
			touched = new HashSet<Collider>();
			Vector3 side = new Vector3(motion.x, 0, motion.z);
			// A sideways move is made stepOffset higher, as far as the roof allows, and brought back down after.
			float lift = side.magnitude > 1e-6f ? stepOffset : 0;
			if (lift > 0 && Physics.Cast(new Ray(transform.position, Vector3.up), height / 2 + lift, gameObject, out RaycastHit roof))
				lift = Math.Max(0, roof.distance - height / 2);
			transform.position += Vector3.up * lift;
			// A blocked move goes as far as the wall, then slides along it with what is left.
			for (int pass = 0; pass < 2 && side.magnitude > 1e-6f; pass++)
			{
				float allowed = side.magnitude;
				Vector3 wall = Vector3.zero;
				for (int k = -1; k <= 1; k++)
				{
					Vector3 from = transform.position + Vector3.up * (k * (height / 2 - 0.1f));
					if (Probe(from, side, radius + allowed, motion, out RaycastHit hit))
					{
						allowed = Math.Max(0, hit.distance - radius);
						wall = new Vector3(hit.normal.x, 0, hit.normal.z).normalized;
					}
				}
				transform.position += side.normalized * allowed;
				if (wall == Vector3.zero) break;
				collisionFlags |= CollisionFlags.Sides;
				side -= side.normalized * allowed;
				side -= wall * Vector3.Dot(side, wall);
			}
			float rise = motion.y - lift;
			if (rise != 0)
			{
				Vector3 vertical = rise < 0 ? Vector3.down : Vector3.up;
				// Going down, ground just past the reach still counts, so a walk on flat ground stays on it.
				float reach = height / 2 + Math.Abs(rise) + (rise < 0 ? 0.01f : 0);
				if (Probe(transform.position, vertical, reach, motion, out RaycastHit hit))
				{
					transform.position += vertical * (hit.distance - height / 2);
					collisionFlags |= rise < 0 ? CollisionFlags.Below : CollisionFlags.Above;
				}
				else
					transform.position += vertical * Math.Abs(rise);
			}
			isGrounded = (collisionFlags & CollisionFlags.Below) != 0;
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			touching = touched;
			return collisionFlags;
		}

		bool Probe(Vector3 from, Vector3 direction, float reach, Vector3 motion, out RaycastHit hit)
		{
			if (!Physics.Cast(new Ray(from, direction), reach, gameObject, out hit)) return false;
			ControllerColliderHit info = new ControllerColliderHit { collider = hit.collider, point = hit.point, normal = hit.normal, moveDirection = motion.normalized };
			foreach (MonoBehaviour b in gameObject.components.OfType<MonoBehaviour>().ToList()) Host.Send(b, "OnControllerColliderHit", info);
			if (touched.Add(hit.collider) && !touching.Contains(hit.collider))
				foreach (MonoBehaviour b in hit.collider.gameObject.components.OfType<MonoBehaviour>())
					Host.Send(b, "OnCollisionEnter", new Collision { gameObject = gameObject });
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class RawImage : Behaviour
	{
		public Texture texture;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}
