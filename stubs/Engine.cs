// Stand-in for the Unity engine (UnityEngine): the objects, components and lifecycle that the
// scripts in src/ call, and the host's own part (Host) that runs frames. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Base of every engine object.
	/// </summary>
	public class Object {
		/// <summary>
		/// The object's name.
		/// </summary>
		public string name;
		/// <summary>
		/// The scene the object was made in.
		/// </summary>
		readonly int SceneI = Host.SceneI;

		/// <summary>
		/// True for a live object: one of the current scene.
		/// </summary>
		public static implicit operator bool (Object obj) {
			return obj != null && obj.SceneI == Host.SceneI;
		}
	}

	/// <summary>
	/// A part of a GameObject.
	/// </summary>
	public class Component : Object {
		/// <summary>
		/// The object holding this component.
		/// </summary>
		public GameObject gameObject { get; internal set; }
		/// <summary>
		/// The holding object's transform.
		/// </summary>
		public Transform transform {
			get { return gameObject.transform; }
		}

		/// <summary>
		/// The first component of type T on the same object.
		/// </summary>
		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}
	}

	/// <summary>
	/// A component that can be enabled; it gets the lifecycle messages that its type declares.
	/// </summary>
	public class Behaviour : Component {
		/// <summary>
		/// Message methods found per type and name.
		/// </summary>
		static readonly Dictionary<string, MethodInfo> Messages = new Dictionary<string, MethodInfo> ();
		/// <summary>
		/// Whether enabled.
		/// </summary>
		bool IsEnabled = true;
		/// <summary>
		/// Whether Awake has run.
		/// </summary>
		internal bool IsAwake;
		/// <summary>
		/// Whether Start has run.
		/// </summary>
		internal bool IsStarted;

		/// <summary>
		/// Enabling or disabling an awake, active behaviour sends OnEnable or OnDisable.
		/// </summary>
		public bool enabled {
			get { return IsEnabled; }
			set {
				if (IsEnabled == value) {
					return;
				}
				IsEnabled = value;
				if (IsAwake && gameObject.activeInHierarchy) {
					Send (value ? "OnEnable" : "OnDisable");
				}
			}
		}
		/// <summary>
		/// Whether Start and Update run: awake, enabled and active in the hierarchy.
		/// </summary>
		internal bool IsRunning {
			get { return IsAwake && IsEnabled && gameObject.activeInHierarchy; }
		}

		/// <summary>
		/// Called when the object becomes active or inactive in the hierarchy.
		/// </summary>
		internal void SetActive (bool isActive) {
			if (isActive) {
				if (!IsAwake) {
					IsAwake = true;
					Send ("Awake");
				}
				if (IsEnabled) {
					Send ("OnEnable");
				}
			} else if (IsAwake) {
				if (IsEnabled) {
					Send ("OnDisable");
				}
				Host.Coroutines.ForEach (c => c.IsDone |= c.Owner == this);
			}
		}
		/// <summary>
		/// Calls the message method of that name, whatever its access, if the type declares one.
		/// </summary>
		internal void Send (string message) {
			string key = GetType ().FullName + "." + message;
			MethodInfo method;
			if (!Messages.TryGetValue (key, out method)) {
				for (Type type = GetType (); method == null && type != typeof (Behaviour); type = type.BaseType) {
					method = type.GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				Messages [key] = method;
			}
			if (method != null) {
				((Action)Delegate.CreateDelegate (typeof (Action), this, method)) ();
			}
		}
	}

	/// <summary>
	/// Base of the scripts.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Runs the routine to its first yield now and the rest over the next frames.
		/// </summary>
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine coroutine = new Coroutine ();
			coroutine.Routine = routine;
			coroutine.Owner = this;
			coroutine.MoveNext ();
			Host.Coroutines.Add (coroutine);
			return coroutine;
		}
		/// <summary>
		/// Writes a message to the console.
		/// </summary>
		public static void print (object message) {
			Console.WriteLine (message);
		}
	}

	/// <summary>
	/// A running coroutine.
	/// </summary>
	public class Coroutine {
		/// <summary>
		/// The routine.
		/// </summary>
		internal IEnumerator Routine;
		/// <summary>
		/// The behaviour that started it; deactivating its object stops it.
		/// </summary>
		internal Behaviour Owner;
		/// <summary>
		/// Scaled seconds left of a WaitForSeconds.
		/// </summary>
		internal float WaitTime;
		/// <summary>
		/// Whether it has ended or been stopped.
		/// </summary>
		internal bool IsDone;

		/// <summary>
		/// One frame: resumes unless waiting for seconds or for a yielded coroutine.
		/// </summary>
		internal void Update () {
			Coroutine waitCoroutine = Routine.Current as Coroutine;
			if (IsDone || (waitCoroutine != null && !waitCoroutine.IsDone)) {
				return;
			}
			WaitTime -= Time.deltaTime;
			if (WaitTime <= 0f) {
				MoveNext ();
			}
		}
		/// <summary>
		/// Runs the routine to its next yield.
		/// </summary>
		internal void MoveNext () {
			bool isEnd = !Routine.MoveNext ();
			IsDone |= isEnd;
			WaitForSeconds waitForSeconds = Routine.Current as WaitForSeconds;
			WaitTime = waitForSeconds == null ? 0f : waitForSeconds.Seconds;
		}
	}

	/// <summary>
	/// An object of the scene, with its components.
	/// </summary>
	public class GameObject : Object {
		/// <summary>
		/// The components, the transform first.
		/// </summary>
		readonly List<Component> Components = new List<Component> ();
		/// <summary>
		/// The transform, a RectTransform on every object.
		/// </summary>
		public Transform transform { get; private set; }
		/// <summary>
		/// Own active flag.
		/// </summary>
		public bool activeSelf { get; private set; }

		/// <summary>
		/// A new active object at the top of the scene.
		/// </summary>
		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<RectTransform> ();
			Host.Objects.Add (this);
		}

		/// <summary>
		/// Active itself and all its parents.
		/// </summary>
		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Sets the own flag; a change of activeInHierarchy reaches the components and children.
		/// </summary>
		public void SetActive (bool value) {
			if (activeSelf == value) {
				return;
			}
			activeSelf = value;
			if (transform.parent == null || transform.parent.gameObject.activeInHierarchy) {
				SetHierarchyActive (value);
			}
		}
		/// <summary>
		/// Sends the change to the components, then to the children that are active themselves.
		/// </summary>
		void SetHierarchyActive (bool value) {
			foreach (Component component in Components.ToArray ()) {
				if (component is Behaviour && activeInHierarchy == value) {
					((Behaviour)component).SetActive (value);
				}
			}
			foreach (Transform child in transform.Children.ToArray ()) {
				if (child.gameObject.activeSelf && activeInHierarchy == value) {
					child.gameObject.SetHierarchyActive (value);
				}
			}
		}
		/// <summary>
		/// Adds a component; on an active object it wakes at once, else when the object activates.
		/// </summary>
		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			Components.Add (component);
			Behaviour behaviour = component as Behaviour;
			if (behaviour != null) {
				Host.Behaviours.Add (behaviour);
				if (activeInHierarchy) {
					behaviour.SetActive (true);
				}
			}
			return component;
		}
		/// <summary>
		/// The first component of type T, or null.
		/// </summary>
		public T GetComponent<T> () where T : Component {
			return (T)Components.Find (c => c is T);
		}
		/// <summary>
		/// Every component of type T.
		/// </summary>
		public T[] GetComponents<T> () where T : Component {
			return Components.FindAll (c => c is T).ConvertAll (c => (T)c).ToArray ();
		}
		/// <summary>
		/// The first component whose type has that name, or null.
		/// </summary>
		public Component GetComponent (string type) {
			return Components.Find (c => c.GetType ().Name == type);
		}
	}

	/// <summary>
	/// Place, turn and hierarchy of an object.
	/// </summary>
	public class Transform : Component {
		/// <summary>
		/// The children in order.
		/// </summary>
		internal readonly List<Transform> Children = new List<Transform> ();
		/// <summary>
		/// The parent, or null at the top.
		/// </summary>
		Transform ParentTF;
		/// <summary>
		/// Position in the parent's space.
		/// </summary>
		public Vector3 localPosition;
		/// <summary>
		/// Scale in the parent's space.
		/// </summary>
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		/// <summary>
		/// Turn in the parent's space.
		/// </summary>
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// The parent.
		/// </summary>
		public Transform parent {
			get { return ParentTF; }
			set { SetParent (value); }
		}
		/// <summary>
		/// Moves this object under another parent.
		/// </summary>
		public void SetParent (Transform parent) {
			if (ParentTF != null) {
				ParentTF.Children.Remove (this);
			}
			ParentTF = parent;
			if (parent != null) {
				parent.Children.Add (this);
			}
		}
		/// <summary>
		/// Number of children.
		/// </summary>
		public int childCount {
			get { return Children.Count; }
		}
		/// <summary>
		/// Child by index.
		/// </summary>
		public Transform GetChild (int index) {
			return Children [index];
		}
		/// <summary>
		/// The first child of that name, or null.
		/// </summary>
		public Transform Find (string name) {
			return Children.Find (c => c.gameObject.name == name);
		}
		/// <summary>
		/// Turn in world space.
		/// </summary>
		public Quaternion rotation {
			get { return ParentTF == null ? localRotation : ParentTF.rotation * localRotation; }
			set { localRotation = ParentTF == null ? value : Quaternion.Inverse (ParentTF.rotation) * value; }
		}
		/// <summary>
		/// Position in world space (scales are not applied).
		/// </summary>
		public Vector3 position {
			get { return ParentTF == null ? localPosition : ParentTF.position + ParentTF.rotation * localPosition; }
		}
		/// <summary>
		/// The object's up direction in world space.
		/// </summary>
		public Vector3 up {
			get { return rotation * Vector3.up; }
		}
		/// <summary>
		/// Turns by Euler angles about the object's own axes.
		/// </summary>
		public void Rotate (Vector3 eulers) {
			localRotation = localRotation * Quaternion.Euler (eulers.x, eulers.y, eulers.z);
		}
		/// <summary>
		/// A world point in this object's space.
		/// </summary>
		public Vector3 InverseTransformPoint (Vector3 position) {
			return Quaternion.Inverse (rotation) * (position - this.position);
		}
	}

	/// <summary>
	/// The transform of a UI object, with its size.
	/// </summary>
	public class RectTransform : Transform {
		/// <summary>
		/// Width and height.
		/// </summary>
		public Vector2 sizeDelta;
	}

	/// <summary>
	/// The host's own part, not Unity's API: runs frames and starts fresh scenes (example/ and tests/).
	/// </summary>
	public static class Host {
		/// <summary>
		/// Number of the current scene.
		/// </summary>
		internal static int SceneI;
		/// <summary>
		/// Number of frames run.
		/// </summary>
		internal static int FrameI;
		/// <summary>
		/// Every object of the scene.
		/// </summary>
		internal static readonly List<GameObject> Objects = new List<GameObject> ();
		/// <summary>
		/// Every behaviour of the scene.
		/// </summary>
		internal static readonly List<Behaviour> Behaviours = new List<Behaviour> ();
		/// <summary>
		/// The running coroutines.
		/// </summary>
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine> ();
		/// <summary>
		/// Set by Application.Quit.
		/// </summary>
		public static bool IsQuit;

		/// <summary>
		/// Forgets every object, so a new scene can be built.
		/// </summary>
		public static void Reset () {
			SceneI++;
			Objects.Clear ();
			Behaviours.Clear ();
			Coroutines.Clear ();
			Time.timeScale = 1f;
			IsQuit = false;
		}
		/// <summary>
		/// One frame of that many seconds: Start where due, Update, then the coroutines that were
		/// running before the frame.
		/// </summary>
		public static void RunFrame (float seconds) {
			FrameI++;
			Time.FrameTime = seconds;
			Coroutine[] coroutines = Coroutines.ToArray ();
			Behaviour[] behaviours = Behaviours.ToArray ();
			foreach (Behaviour behaviour in behaviours) {
				if (behaviour.IsRunning && !behaviour.IsStarted) {
					behaviour.IsStarted = true;
					behaviour.Send ("Start");
				}
			}
			foreach (Behaviour behaviour in behaviours) {
				if (behaviour.IsRunning && behaviour.IsStarted) {
					behaviour.Send ("Update");
				}
			}
			foreach (Coroutine coroutine in coroutines) {
				coroutine.Update ();
			}
			Coroutines.RemoveAll (c => c.IsDone);
		}
		/// <summary>
		/// The object at a path of names, its first name one of a top object.
		/// </summary>
		public static GameObject Find (string path) {
			string[] names = path.Split ('/');
			GameObject obj = Objects.Find (o => o.transform.parent == null && o.name == names [0]);
			for (int i = 1; i < names.Length && obj != null; i++) {
				Transform child = obj.transform.Find (names [i]);
				obj = child == null ? null : child.gameObject;
			}
			return obj;
		}
	}
}
