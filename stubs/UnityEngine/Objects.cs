// Stand-in for the Unity engine (UnityEngine): objects, components and Instantiate. There is no
// physics engine, sound device or renderer: Rigidbody, WheelCollider, AudioSource, ParticleSystem
// and Renderer only hold what the scripts and the host set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Only the bool conversion reads this flag; == is not overloaded, so a destroyed object
		/// still compares unequal to null, unlike Unity, where it equals null.
		/// </summary>
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// A destroyed object, as after its scene was unloaded, counts as false.
		/// </summary>
		public static implicit operator bool (Object o) => (object) o != null && !o.destroyed;

		/// <summary>
		/// Copies a prefab with its children and components into the scene, named "name(Clone)";
		/// the copy's references to the prefab's own parts point at the copy's parts.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object> ();
			GameObject copy = Copy ((GameObject) original, copies);
			foreach (var pair in copies)
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo field in pair.Key.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
					{
						object value = field.GetValue (pair.Key);
						// Other reference values, such as arrays and lists, end up shared between
						// the prefab and the copy, unlike Unity, which copies serialized arrays
						// and lists.
						field.SetValue (pair.Value, value is Object part && copies.TryGetValue (part, out Object mine) ? mine : value);
					}
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Player.Add (copy);
			return copy;
		}

		static GameObject Copy (GameObject original, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject (original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component part in original.GetComponents<Component> ())
				if (!(part is Transform))
					copies[part] = copy.AddComponent (part.GetType ());
			foreach (Transform child in original.transform.children)
			{
				Transform mine = Copy (child.gameObject, copies).transform;
				mine.parent = copy.transform;
				mine.localPosition = child.localPosition;
				mine.localRotation = child.localRotation;
			}
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public readonly Transform transform;
		readonly List<Component> components = new List<Component> ();

		/// <summary>
		/// The object joins the scene only when build returns it or Instantiate adds it, unlike
		/// Unity, where a new object is in the scene at once.
		/// </summary>
		public GameObject (string name)
		{
			this.name = name;
			transform = (Transform) AddComponent (typeof (Transform));
		}

		public GameObject gameObject => this;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) => activeSelf = value;

		/// <summary>
		/// As Unity's serializer does, every public GUIStyle field of a new component gets a style.
		/// </summary>
		public Component AddComponent (Type type)
		{
			Screen.constructing = true;
			Component component;
			try { component = (Component) Activator.CreateInstance (type); }
			finally { Screen.constructing = false; }
			component.gameObject = this;
			foreach (FieldInfo field in type.GetFields (BindingFlags.Public | BindingFlags.Instance))
				if (field.FieldType == typeof (GUIStyle) && field.GetValue (component) == null)
					field.SetValue (component, new GUIStyle ());
			// No Awake runs here, unlike Unity on an active object; only Player.Add wakes scripts.
			components.Add (component);
			return component;
		}

		public T AddComponent<T> () where T : Component => (T) AddComponent (typeof (T));

		public Component GetComponent (Type type) => components.Find (type.IsInstanceOfType);

		public T GetComponent<T> () where T : Component => (T) GetComponent (typeof (T));

		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();

		public Rigidbody rigidbody => GetComponent<Rigidbody> ();

		public static GameObject Find (string name) => Player.Objects ().Find (o => o.name == name);

		/// <summary>
		/// An undefined tag gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Player.Objects ().Find (o => o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public string tag => gameObject.tag;

		public Component GetComponent (Type type) => gameObject.GetComponent (type);

		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();

		public Rigidbody rigidbody => GetComponent<Rigidbody> ();

		public AudioSource audio => GetComponent<AudioSource> ();

		public Renderer renderer => GetComponent<Renderer> ();

		public ParticleSystem particleSystem => GetComponent<ParticleSystem> ();
	}

	/// <summary>
	/// Keeps its place relative to its parent, so children move and turn with it.
	/// </summary>
	public sealed class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles
		{
			get => rotation.eulerAngles;
			set => rotation = Quaternion.Euler (value);
		}

		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 up => rotation * Vector3.up;

		/// <summary>
		/// A new parent keeps the world position and rotation.
		/// </summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public void Translate (Vector3 translation) => position += rotation * translation;

		public void LookAt (Transform target) => LookAt (target.position);

		public void LookAt (Vector3 point)
		{
			Vector3 d = point - position;
			rotation = Quaternion.Euler (-MathF.Atan2 (d.y, MathF.Sqrt (d.x * d.x + d.z * d.z)) / Mathf.Deg2Rad, MathF.Atan2 (d.x, d.z) / Mathf.Deg2Rad, 0);
		}

		public Transform FindChild (string name) => children.Find (c => c.name == name);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// A routine started from Update that yields null or a zero wait resumes in that same
		/// frame's coroutine pass, unlike Unity, where it resumes in the next frame.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) => Player.Step (routine);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Camera : Behaviour
	{
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collider collider;

		public GameObject gameObject => collider.gameObject;
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass, velocity;
		public float drag;

		public Vector3 worldCenterOfMass => transform.position + transform.rotation * centerOfMass;
	}

	/// <summary>
	/// The host sets rpm, as the wheel's turning would.
	/// </summary>
	public class WheelCollider : Component
	{
		public float rpm, motorTorque, brakeTorque, steerAngle;
	}

	public class AudioSource : Component
	{
		public float pitch = 1, volume = 1;
		public bool mute, loop;

		public void Stop ()
		{
		}

		public void PlayOneShot (AudioClip clip)
		{
		}
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
	}

	public class Renderer : Component
	{
		public Material material = new Material ();
	}

	public class Material
	{
		public Color color = Color.white;

		public override string ToString () => color.ToString ();
	}
}
