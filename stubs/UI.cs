// Stand-in for the Unity engine's UI and events (UnityEngine.UI, UnityEngine.Events): the widgets
// keep what the scripts set; nothing is drawn. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine.Events {
	/// <summary>
	/// A callback without arguments.
	/// </summary>
	public delegate void UnityAction ();

	/// <summary>
	/// A list of callbacks.
	/// </summary>
	public class UnityEvent {
		/// <summary>
		/// The callbacks in order.
		/// </summary>
		readonly List<UnityAction> Listeners = new List<UnityAction> ();

		/// <summary>
		/// Adds a callback.
		/// </summary>
		public void AddListener (UnityAction call) {
			Listeners.Add (call);
		}
		/// <summary>
		/// Calls every callback.
		/// </summary>
		public void Invoke () {
			foreach (UnityAction call in Listeners.ToArray ()) {
				call ();
			}
		}
	}
}

namespace UnityEngine.UI {
	/// <summary>
	/// An image, filled in part by fillAmount.
	/// </summary>
	public class Image : MonoBehaviour {
		/// <summary>
		/// The sprite shown.
		/// </summary>
		public Sprite sprite;
		/// <summary>
		/// Share shown.
		/// </summary>
		float FillAmount = 1f;

		/// <summary>
		/// Share shown, kept within 0 to 1.
		/// </summary>
		public float fillAmount {
			get { return FillAmount; }
			set { FillAmount = System.Math.Clamp (value, 0f, 1f); }
		}
	}

	/// <summary>
	/// A text.
	/// </summary>
	public class Text : MonoBehaviour {
		/// <summary>
		/// The text shown.
		/// </summary>
		public string text = "";
	}

	/// <summary>
	/// A texture shown as it is.
	/// </summary>
	public class RawImage : MonoBehaviour {
		/// <summary>
		/// The texture shown.
		/// </summary>
		public Texture texture;
	}

	/// <summary>
	/// A button.
	/// </summary>
	public class Button : MonoBehaviour {
		/// <summary>
		/// Called on a click.
		/// </summary>
		public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent ();
	}
}
