// Stand-in for the Unity engine (UnityEngine), a host that is not rebuilt here: objects, components,
// the life cycle of a scene, messages and coroutines, enough for the game's scripts to run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }
		public HideFlags hideFlags { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null) return (object)b == null || b.destroyed;
			if ((object)b == null) return a.destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			var component = original as Component;
			// Anything that is neither a Component nor a GameObject fails this cast, whereas
			// Unity's Instantiate can also copy other objects such as ScriptableObject assets.
			GameObject source = component != null ? component.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = GameObject.Clone(source, null, map);
			foreach (Object made in map.Values) GameObject.Remap(made, map);
			if (copy.activeSelf) copy.Activate();
			return component != null ? map[component] : copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj != null && !Engine.toDestroy.Contains(obj)) Engine.toDestroy.Add(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool _activeSelf = true;

		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get { return !destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			if (!was && activeInHierarchy) Activate();
			else if (was && !activeInHierarchy) Deactivate();
		}

		// Awake and OnEnable over the subtree, in hierarchy order.
		internal void Activate()
		{
			foreach (Component c in components.ToArray())
			{
				var behaviour = c as MonoBehaviour;
				if (behaviour != null) behaviour.Wake();
			}
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.activeInHierarchy) child.gameObject.Activate();
		}

		internal void Deactivate()
		{
			foreach (Component c in components.ToArray())
			{
				var behaviour = c as MonoBehaviour;
				if (behaviour != null) behaviour.Sleep();
			}
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.activeSelf) child.gameObject.Deactivate();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(require.type) == null) AddComponent(require.type);
			Component component = Attach(type);
			var behaviour = component as MonoBehaviour;
			if (behaviour != null && activeInHierarchy) behaviour.Wake();
			return component;
		}

		Component Attach(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.Attach(this);
			return component;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(components.Where(c => !c.destroyed).OfType<T>());
			foreach (Transform child in transform.children) child.gameObject.Collect(found, includeInactive);
		}

		// Messages reach active objects only; disabled behaviours on them still receive them.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				var behaviour = c as MonoBehaviour;
				if (behaviour != null && !behaviour.destroyed) received |= behaviour.Call(methodName, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			SendMessage(methodName, value, options);
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.BroadcastMessage(methodName, value, options);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		// A copy built inactive, with the fields of its components copied, then remapped.
		internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			// The copy keeps the source's name, whereas Unity's Instantiate appends "(Clone)" to
			// it.
			var copy = new GameObject(source.name) { _activeSelf = false, hideFlags = source.hideFlags };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component made = copy.Attach(c.GetType());
				// Every instance field declared on the component's own classes is copied as it
				// stands, public or private. Unity's Instantiate copies only serialized fields and
				// leaves the others as a new instance sets them.
				for (Type t = c.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
					if (t != typeof(MonoBehaviour))
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							f.SetValue(made, f.GetValue(c));
				var behaviour = c as Behaviour;
				if (behaviour != null) ((Behaviour)made).enabledValue = behaviour.enabledValue;
				map[c] = made;
			}
			foreach (Transform child in source.transform.children)
				Clone(child.gameObject, copy.transform, map);
			if (parent != null) copy.transform.SetParentRaw(parent);
			copy._activeSelf = source._activeSelf;
			return copy;
		}

		// Fields that point into the original hierarchy point into the copy instead.
		internal static void Remap(Object made, Dictionary<Object, Object> map)
		{
			if (!(made is Component) || made is Transform) return;
			for (Type t = made.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var value = f.GetValue(made) as Object;
					Object replacement;
					if ((object)value != null && map.TryGetValue(value, out replacement))
						f.SetValue(made, replacement);
				}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; private set; }

		internal virtual void Attach(GameObject owner)
		{
			gameObject = owner;
			owner.components.Add(this);
		}

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.BroadcastMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, null, options); }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				var behaviour = this as MonoBehaviour;
				if (behaviour == null) return;
				if (value) behaviour.Wake();
				else behaviour.Sleep();
			}
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal string methodName;
		internal object waitingOn;
		internal int frame;
		internal float until;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();

		internal bool awoken, started, live;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

		internal override void Attach(GameObject owner)
		{
			base.Attach(owner);
			Engine.behaviours.Add(this);
		}

		internal void Wake()
		{
			if (destroyed || !gameObject.activeInHierarchy) return;
			if (!awoken)
			{
				awoken = true;
				Call("Awake");
			}
			if (enabledValue && !live && !destroyed && gameObject.activeInHierarchy)
			{
				live = true;
				Call("OnEnable");
			}
		}

		// OnDisable; coroutines end only when the object itself goes inactive.
		internal void Sleep()
		{
			if (live)
			{
				live = false;
				Call("OnDisable");
			}
			if (!gameObject.activeInHierarchy) StopAllCoroutines();
		}

		// A message is found by name on the most derived class first, at any access level.
		internal bool Call(string methodName, object value = null)
		{
			MethodInfo method = Find(GetType(), methodName, value == null ? 0 : 1);
			if (method == null) return false;
			try
			{
				method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError("Exception: " + e.InnerException);
			}
			return true;
		}

		static MethodInfo Find(Type type, string methodName, int arguments)
		{
			var key = Tuple.Create(type, methodName, arguments);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == methodName && m.GetParameters().Length <= arguments)
					.OrderByDescending(m => m.GetParameters().Length);
				found = candidates.FirstOrDefault();
			}
			return methods[key] = found;
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = Find(GetType(), methodName, 0);
			return Begin((IEnumerator)method.Invoke(this, null), methodName);
		}

		Coroutine Begin(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var coroutine = new Coroutine { routine = routine, methodName = methodName };
			coroutines.Add(coroutine);
			Resume(coroutine);
			return coroutine;
		}

		internal void Resume(Coroutine coroutine)
		{
			bool more = false;
			try
			{
				more = coroutine.routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError("Exception: " + e);
			}
			if (!more || coroutine.done)
			{
				coroutine.done = true;
				coroutines.Remove(coroutine);
				return;
			}
			coroutine.waitingOn = coroutine.routine.Current;
			coroutine.frame = Time.frameCount;
			var wait = coroutine.waitingOn as WaitForSeconds;
			if (wait != null) coroutine.until = Time.time + wait.seconds;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines.Where(c => c.methodName == methodName).ToArray())
			{
				c.done = true;
				coroutines.Remove(c);
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in coroutines) c.done = true;
			coroutines.Clear();
		}

		public void Invoke(string methodName, float time)
		{
			invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
		}

		public void CancelInvoke(string methodName)
		{
			invokes.RemoveAll(i => i.Key == methodName);
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform _parent;

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			// Only the parent link changes, so the local position, rotation and scale are kept and
			// the world pose moves with the new parent. Unity's parent setter instead keeps the
			// world pose and adjusts the local values.
			set
			{
				bool was = gameObject.activeInHierarchy;
				SetParentRaw(value);
				if (!was && gameObject.activeInHierarchy) gameObject.Activate();
				else if (was && !gameObject.activeInHierarchy) gameObject.Deactivate();
			}
		}

		internal void SetParentRaw(Transform value)
		{
			if (_parent != null) _parent.children.Remove(this);
			_parent = value;
			if (value != null) value.children.Add(this);
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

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
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, point);
			return _parent == null ? local : _parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = _parent == null ? point : _parent.InverseTransformPoint(point);
			Vector3 unrotated = Quaternion.Inverse(localRotation) * (local - localPosition);
			return new Vector3(unrotated.x / localScale.x, unrotated.y / localScale.y, unrotated.z / localScale.z);
		}

		// About the local axes.
		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}
}
