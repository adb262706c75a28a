using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Does Unity's part for the scripts: builds the scene, runs frames of 1/60 s and takes typed
/// commands, one a line, answering each with what it did. A frame runs after each command.
/// </summary>
public static class Program {
	/// <summary>
	/// Seconds of a frame.
	/// </summary>
	public const float FrameTime = 1f / 60f;

	/// <summary>
	/// Builds the scene and runs commands from standard input until quit.
	/// </summary>
	public static void Main () {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		Scene.Build ();
		Host.RunFrame (FrameTime);
		string line;
		while (!Host.IsQuit && (line = Console.ReadLine ()) != null) {
			Console.WriteLine (Run (line));
		}
	}
	/// <summary>
	/// Runs one command, then a frame; returns what it did.
	/// </summary>
	public static string Run (string line) {
		string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return "";
		}
		string reply;
		try {
			reply = Do (words);
			Host.RunFrame (FrameTime);
		} catch (Exception exception) {
			reply = "error: " + (exception is TargetInvocationException ? exception.InnerException : exception).Message;
		}
		return Host.IsQuit ? reply + "\nthe application quit" : reply;
	}
	/// <summary>
	/// Does a command.
	/// </summary>
	static string Do (string[] words) {
		if (words [0] == "quit") {
			Host.IsQuit = true;
			return "bye";
		}
		if (words [0] == "wait") {
			int frames = (int)Math.Round (float.Parse (words [1]) * 60f);
			for (int i = 1; i < frames; i++) {
				Host.RunFrame (FrameTime);
			}
			return "waited " + words [1] + " s";
		}
		GameObject obj = Host.Find (words [1]);
		if (obj == null) {
			return "no object " + words [1];
		}
		switch (words [0]) {
		case "click":
			if (!obj.activeInHierarchy) {
				return words [1] + " is not shown";
			}
			obj.GetComponent<Button> ().onClick.Invoke ();
			return "clicked " + words [1];
		case "open":
		case "close":
			obj.SetActive (words [0] == "open");
			return (words [0] == "open" ? "opened " : "closed ") + words [1];
		case "set":
			Component component = obj.GetComponent (words [2]);
			FieldInfo field = component.GetType ().GetField (words [3]);
			field.SetValue (component, Parse (words [4], field.FieldType));
			return words [2] + "." + words [3] + " = " + words [4];
		case "send":
			component = obj.GetComponent (words [2]);
			MethodInfo method = component.GetType ().GetMethod (words [3]);
			ParameterInfo[] parameters = method.GetParameters ();
			object[] args = new object[parameters.Length];
			for (int i = 0; i < args.Length; i++) {
				args [i] = Parse (words [4 + i], parameters [i].ParameterType);
			}
			object result = method.Invoke (component, args);
			return "sent " + words [2] + "." + words [3] + (result == null ? "" : " -> " + result);
		case "show":
			StringBuilder text = new StringBuilder ();
			Show (obj, "", text);
			return text.Length == 0 ? words [1] + " is inactive" : text.ToString ().TrimEnd ();
		}
		return "unknown command " + words [0];
	}
	/// <summary>
	/// A typed value from text: numbers, bools, enum names, "x,y,z" vectors, comma lists for arrays.
	/// </summary>
	static object Parse (string text, Type type) {
		if (type.IsArray) {
			string[] items = text.Split (',');
			Array array = Array.CreateInstance (type.GetElementType (), items.Length);
			for (int i = 0; i < items.Length; i++) {
				array.SetValue (Parse (items [i], type.GetElementType ()), i);
			}
			return array;
		}
		if (type == typeof (Vector3)) {
			float[] v = Array.ConvertAll (text.Split (','), float.Parse);
			return new Vector3 (v [0], v [1], v [2]);
		}
		if (type == typeof (ObscuredInt)) {
			return (ObscuredInt)int.Parse (text);
		}
		return type.IsEnum ? Enum.Parse (type, text) : Convert.ChangeType (text, type);
	}
	/// <summary>
	/// An active object and its active subtree: texts, fills, sprites, sizes, places, turns, and
	/// the scripts' public fields of simple types.
	/// </summary>
	static void Show (GameObject obj, string indent, StringBuilder text) {
		if (!obj.activeSelf) {
			return;
		}
		text.Append (indent + obj.name);
		RectTransform rectTransform = (RectTransform)obj.transform;
		if (rectTransform.sizeDelta.x != 0f || rectTransform.sizeDelta.y != 0f) {
			text.Append (" size " + rectTransform.sizeDelta.x + "x" + rectTransform.sizeDelta.y);
		}
		if (!rectTransform.localPosition.Equals (new Vector3 ())) {
			text.Append (" at " + rectTransform.localPosition);
		}
		if (!rectTransform.localRotation.Equals (Quaternion.identity)) {
			text.Append (" up " + rectTransform.up);
		}
		foreach (MonoBehaviour script in obj.GetComponents<MonoBehaviour> ()) {
			if (script is Text) {
				text.Append (" text \"" + ((Text)script).text + "\"");
			} else if (script is Image) {
				Image image = (Image)script;
				text.Append (" fill " + image.fillAmount + (image.sprite ? " sprite " + image.sprite.name : ""));
			} else if (script is RawImage && ((RawImage)script).texture) {
				text.Append (" texture " + ((RawImage)script).texture.name);
			} else if (script.GetType ().Assembly == typeof (GamePanel).Assembly) {
				text.Append (" [" + script.GetType ().Name);
				foreach (FieldInfo field in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)) {
					Type type = field.FieldType;
					if (type.IsPrimitive || type.IsEnum || type == typeof (string) || type == typeof (ObscuredInt)) {
						text.Append (" " + field.Name + "=" + field.GetValue (script));
					}
				}
				text.Append ("]");
			}
		}
		text.AppendLine ();
		for (int i = 0; i < obj.transform.childCount; i++) {
			Show (obj.transform.GetChild (i).gameObject, indent + "  ", text);
		}
	}
}
