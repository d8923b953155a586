// Stand-in for the game engine's object model (UnityEngine): objects, components, the transform hierarchy,
// activation with its lifecycle calls (Awake, OnEnable, Start, Update, OnDisable), Invoke and the frame loop.
// It is not the engine: there is no rendering, physics or scene file; the start builds the scene in code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>
		/// Only a GameObject can be copied in this stub: any other object fails the cast with an
		/// InvalidCastException, unlike Unity, which also clones a component together with its
		/// object.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Instantiate((GameObject)original); }

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			// Only Behaviour components of active objects are searched here, so a type such as
			// Transform is never found, unlike Unity, which also returns other kinds of component.
			return Engine.Behaviours(false).OfType<T>().ToArray();
		}

		/// <summary>
		/// Gives the bare name here, while Unity appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; internal set; } = true;
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.roots.Add(transform);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			Engine.Activation(this, was);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		// Inactive children are included, so that a hidden detail object still answers.
		public T[] GetComponentsInChildren<T>()
		{
			// Unity's overload without arguments leaves inactive children out.
			return Engine.Tree(this).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			// As the engine's serialiser does, public string fields start empty rather than null.
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, string.Empty);
			components.Add(c);
			if (c is Behaviour b && activeInHierarchy) Engine.Wake(b);
			return c;
		}

		public void SendMessageUpwards(string method, object value = null)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				foreach (Component c in t.gameObject.components.ToArray())
				{
					// A message that no component takes is ignored silently here, whereas Unity's
					// default option logs an error that it has no receiver.
					Engine.Call(c, method, value);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public void SendMessageUpwards(string method, object value = null) { gameObject.SendMessageUpwards(method, value); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool awoken, started, isEnabledCalled;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				if (value && gameObject.activeInHierarchy && awoken && !isEnabledCalled) { isEnabledCalled = true; Engine.Call(this, "OnEnable"); }
				if (!value && isEnabledCalled) { isEnabledCalled = false; Engine.Call(this, "OnDisable"); }
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string method, float time) { Engine.invokes.Add(new Engine.Pending { target = this, method = method, time = Time.time + time, repeat = -1 }); }

		public void InvokeRepeating(string method, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Pending { target = this, method = method, time = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string method) { Engine.invokes.RemoveAll(p => p.target == this && p.method == method); }
	}

	public class Transform : Component
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// Setting a parent keeps the world position, rotation and scale; a parent that is this
		// transform's own descendant is refused with an error, as the engine does.
		public Transform parent
		{
			get { return _parent; }
			set
			{
				for (Transform t = value; t != null; t = t._parent)
				{
					if (t == this)
					{
						Debug.LogError("Cannot set the parent of " + name + " to its own child " + value.name);
						return;
					}
				}
				bool was = gameObject.activeInHierarchy;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				if (_parent != null) _parent.children.Remove(this); else Engine.roots.Remove(this);
				_parent = value;
				if (_parent != null) _parent.children.Add(this); else Engine.roots.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
				Engine.Activation(gameObject, was);
			}
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
		}

		/// <summary>
		/// Only a direct child with exactly this name matches; a path such as "a/b" finds nothing
		/// here, unlike Unity, which follows it down the hierarchy.
		/// </summary>
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

		public void LookAt(Transform target) { LookAt(target, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { rotation = Quaternion.LookRotation(target.position - position, worldUp); }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
	}

	/// <summary>The frame loop and the lifecycle calls, which the start drives.</summary>
	public static class Engine
	{
		internal class Pending { public MonoBehaviour target; public string method; public float time, repeat; }

		internal static List<Transform> roots = new List<Transform>();
		internal static List<Pending> invokes = new List<Pending>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static IEnumerable<GameObject> Tree(GameObject root)
		{
			yield return root;
			foreach (Transform child in root.transform.children.ToArray())
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
		}

		/// <summary>All objects of the scene, depth first in creation order.</summary>
		public static IEnumerable<GameObject> All() { return roots.ToArray().SelectMany(r => Tree(r.gameObject)); }

		internal static List<Behaviour> Behaviours(bool includeInactive)
		{
			return All().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>()).ToList();
		}

		/// <summary>Calls a method found by name (private ones too) with no argument or the one given.</summary>
		public static bool Call(object target, string name, object value = null)
		{
			Type type = target.GetType();
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[(type, name)] = m;
			}
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value)) return false;
			try
			{
				m.Invoke(target, ps.Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + " in " + type.Name + "." + name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
			}
			return true;
		}

		internal static void Wake(Behaviour b)
		{
			if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
			if (b.enabled && !b.isEnabledCalled && b.gameObject.activeInHierarchy) { b.isEnabledCalled = true; Call(b, "OnEnable"); }
		}

		// Runs Awake and OnEnable on what became active, OnDisable on what became inactive.
		internal static void Activation(GameObject obj, bool wasActive)
		{
			bool now = obj.activeInHierarchy;
			if (now == wasActive) return;
			foreach (GameObject g in Tree(obj))
			{
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
				{
					if (now)
					{
						if (!g.activeInHierarchy) break;
						Wake(b);
					}
					else if (b.isEnabledCalled)
					{
						b.isEnabledCalled = false;
						Call(b, "OnDisable");
					}
				}
			}
		}

		/// <summary>Copies an object tree; references inside the tree point to the copies.</summary>
		public static GameObject Instantiate(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, map);
			foreach (Component c in map.Values.OfType<Component>())
			{
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
						else if (v is IList list && f.FieldType.IsGenericType && !(v is Array))
						{
							IList fresh = (IList)Activator.CreateInstance(f.FieldType);
							foreach (object item in list) fresh.Add(item is Object io && map.TryGetValue(io, out Object m) ? m : item);
							f.SetValue(c, fresh);
						}
					}
				}
			}
			Activation(copy, false);
			return copy;
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(source.name);
			g.activeSelf = source.activeSelf;
			map[source] = g;
			Transform t = g.transform;
			map[source.transform] = t;
			if (parent != null) { roots.Remove(t); t._parent = parent; parent.children.Add(t); }
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
				copy.gameObject = g;
				if (copy is Behaviour b) { b.awoken = false; b.started = false; b.isEnabledCalled = false; }
				g.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) Copy(child.gameObject, t, map);
			return g;
		}

		/// <summary>One frame: Start for what has not started, Update, then the due Invokes.</summary>
		public static void Frame()
		{
			List<Behaviour> all = Behaviours(false);
			foreach (Behaviour b in all)
			{
				if (b.isActiveAndEnabled && !b.started) { b.started = true; Call(b, "Start"); }
			}
			foreach (Behaviour b in all)
			{
				if (b.isActiveAndEnabled && b.started) Call(b, "Update");
			}
			Time.time += Time.deltaTime;
			foreach (Pending p in invokes.ToArray())
			{
				if (p.time > Time.time || !invokes.Contains(p)) continue;
				if (p.repeat < 0) invokes.Remove(p); else p.time += p.repeat;
				Call(p.target, p.method);
			}
			Input.EndFrame();
		}

		/// <summary>Tells every behaviour that the application ends.</summary>
		public static void Quit()
		{
			foreach (Behaviour b in Behaviours(true)) Call(b, "OnApplicationQuit");
		}
	}
}
