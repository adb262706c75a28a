// Stand-in for the Unity engine's runtime services (UnityEngine): time, screen, random numbers,
// application, cameras, placeholder assets, audio, animator and PlayerPrefs. Not Unity's code;
// nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	/// <summary>
	/// Frame time.
	/// </summary>
	public static class Time {
		/// <summary>
		/// Real seconds of the current frame, set by the host.
		/// </summary>
		internal static float FrameTime;
		/// <summary>
		/// Speed of game time: 0 freezes it.
		/// </summary>
		public static float timeScale = 1f;

		/// <summary>
		/// Game seconds of this frame.
		/// </summary>
		public static float deltaTime {
			get { return FrameTime * timeScale; }
		}
		/// <summary>
		/// Real seconds of this frame.
		/// </summary>
		public static float unscaledDeltaTime {
			get { return FrameTime; }
		}
	}

	/// <summary>
	/// The screen's size in pixels.
	/// </summary>
	public static class Screen {
		/// <summary>
		/// Width.
		/// </summary>
		public static int width = 800;
		/// <summary>
		/// Height.
		/// </summary>
		public static int height = 480;
	}

	/// <summary>
	/// Random numbers.
	/// </summary>
	public static class Random {
		/// <summary>
		/// The generator.
		/// </summary>
		static readonly System.Random Generator = new System.Random ();

		/// <summary>
		/// An int from min up to but not including max.
		/// </summary>
		public static int Range (int min, int max) {
			return Generator.Next (min, max);
		}
	}

	/// <summary>
	/// Platforms.
	/// </summary>
	public enum RuntimePlatform {
		LinuxPlayer,
		Android
	}

	/// <summary>
	/// The running application.
	/// </summary>
	public static class Application {
		/// <summary>
		/// The platform it runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		/// <summary>
		/// Starts loading a scene; there are no scenes here, so the load is done at the next frame.
		/// </summary>
		public static AsyncOperation LoadLevelAsync (string name) {
			return new AsyncOperation ();
		}
		/// <summary>
		/// Ends the application: the host stops running frames.
		/// </summary>
		public static void Quit () {
			Host.IsQuit = true;
		}
	}

	/// <summary>
	/// A load in progress.
	/// </summary>
	public class AsyncOperation {
		/// <summary>
		/// The host's frame when the load began.
		/// </summary>
		readonly int StartFrameI = Host.FrameI;
		/// <summary>
		/// Whether it has finished: a frame has run since it began.
		/// </summary>
		public bool isDone {
			get { return Host.FrameI > StartFrameI; }
		}
		/// <summary>
		/// Share done, 0 to 1.
		/// </summary>
		public float progress {
			get { return isDone ? 1f : 0f; }
		}
	}

	/// <summary>
	/// A coroutine yielding this resumes next frame.
	/// </summary>
	public class WaitForEndOfFrame {
	}

	/// <summary>
	/// A coroutine yielding this resumes after that many seconds of game time.
	/// </summary>
	public class WaitForSeconds {
		/// <summary>
		/// Seconds to wait.
		/// </summary>
		internal readonly float Seconds;

		/// <summary>
		/// A wait of that many seconds.
		/// </summary>
		public WaitForSeconds (float seconds) {
			Seconds = seconds;
		}
	}

	/// <summary>
	/// Inspector hint for a string field.
	/// </summary>
	public class TextAreaAttribute : Attribute {
		/// <summary>
		/// Minimum and maximum lines shown.
		/// </summary>
		public TextAreaAttribute (int minLines, int maxLines) {
		}
	}

	/// <summary>
	/// A camera: one world unit a pixel, looking down its own z, its position at the screen's
	/// centre; a point behind it projects mirrored about the centre, as a perspective camera's does.
	/// </summary>
	public class Camera : Behaviour {
		/// <summary>
		/// The scene's main camera.
		/// </summary>
		public static Camera main;

		/// <summary>
		/// A world point on the screen; z is the depth in front of the camera, and a point behind it
		/// is mirrored about the screen's centre.
		/// </summary>
		public Vector3 WorldToScreenPoint (Vector3 position) {
			Vector3 local = transform.InverseTransformPoint (position);
			if (local.z < 0) {
				local.x = -local.x;
				local.y = -local.y;
			}
			return new Vector3 (local.x + Screen.width / 2f, local.y + Screen.height / 2f, local.z);
		}
		/// <summary>
		/// A screen point, z deep, in the world.
		/// </summary>
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			Vector3 local = new Vector3 (position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	/// <summary>
	/// Placeholder image.
	/// </summary>
	public class Sprite : Object {
		/// <summary>
		/// A placeholder of that name.
		/// </summary>
		public Sprite (string name) {
			this.name = name;
		}
	}

	/// <summary>
	/// Placeholder texture.
	/// </summary>
	public class Texture : Object {
		/// <summary>
		/// A placeholder of that name.
		/// </summary>
		public Texture (string name) {
			this.name = name;
		}
	}

	/// <summary>
	/// Placeholder sound.
	/// </summary>
	public class AudioClip : Object {
		/// <summary>
		/// A placeholder of that name.
		/// </summary>
		public AudioClip (string name) {
			this.name = name;
		}
	}

	/// <summary>
	/// A sound player; it keeps the state, nothing is heard.
	/// </summary>
	public class AudioSource : Behaviour {
		/// <summary>
		/// The clip Play plays.
		/// </summary>
		public AudioClip clip;
		/// <summary>
		/// Whether the clip repeats.
		/// </summary>
		public bool loop;
		/// <summary>
		/// Volume, 0 to 1.
		/// </summary>
		public float volume = 1f;
		/// <summary>
		/// Whether the clip is playing.
		/// </summary>
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Plays the clip.
		/// </summary>
		public void Play () {
			isPlaying = true;
		}
		/// <summary>
		/// Stops the clip.
		/// </summary>
		public void Stop () {
			isPlaying = false;
		}
		/// <summary>
		/// Plays a clip once beside the current one.
		/// </summary>
		public void PlayOneShot (AudioClip clip) {
		}
	}

	/// <summary>
	/// The state an animator layer plays.
	/// </summary>
	public struct AnimatorStateInfo {
		/// <summary>
		/// The state's name.
		/// </summary>
		readonly string Name;
		/// <summary>
		/// Clip loops played: above 1 once the clip has ended.
		/// </summary>
		public readonly float normalizedTime;

		/// <summary>
		/// A state of that name at that time.
		/// </summary>
		internal AnimatorStateInfo (string name, float normalizedTime) {
			Name = name;
			this.normalizedTime = normalizedTime;
		}
		/// <summary>
		/// Whether the state has that name.
		/// </summary>
		public bool IsName (string name) {
			return Name == name;
		}
	}

	/// <summary>
	/// An animator without controllers: it keeps its parameters, and each layer plays the state
	/// last given to Play.
	/// </summary>
	public class Animator : Behaviour {
		/// <summary>
		/// Parameters by name, bools as 0 and 1.
		/// </summary>
		readonly Dictionary<string, int> Parameters = new Dictionary<string, int> ();
		/// <summary>
		/// The state of each layer.
		/// </summary>
		readonly Dictionary<int, AnimatorStateInfo> States = new Dictionary<int, AnimatorStateInfo> ();

		/// <summary>
		/// Sets a bool parameter.
		/// </summary>
		public void SetBool (string name, bool value) {
			Parameters [name] = value ? 1 : 0;
		}
		/// <summary>
		/// A bool parameter.
		/// </summary>
		public bool GetBool (string name) {
			return GetInteger (name) == 1;
		}
		/// <summary>
		/// Sets an int parameter.
		/// </summary>
		public void SetInteger (string name, int value) {
			Parameters [name] = value;
		}
		/// <summary>
		/// An int parameter.
		/// </summary>
		public int GetInteger (string name) {
			int value;
			Parameters.TryGetValue (name, out value);
			return value;
		}
		/// <summary>
		/// Plays a state on a layer from that normalized time.
		/// </summary>
		public void Play (string stateName, int layer, float normalizedTime) {
			States [layer] = new AnimatorStateInfo (stateName, normalizedTime);
		}
		/// <summary>
		/// The state a layer plays.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer) {
			AnimatorStateInfo state;
			States.TryGetValue (layer, out state);
			return state;
		}
	}

	/// <summary>
	/// Saved settings: a plain text file of "key=value" lines.
	/// </summary>
	public static class PlayerPrefs {
		/// <summary>
		/// The values, read from the file on first use.
		/// </summary>
		static Dictionary<string, string> Values;
		/// <summary>
		/// The file.
		/// </summary>
		static string SavePath = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");

		/// <summary>
		/// The file; setting it forgets the values read so far (host's part, for tests).
		/// </summary>
		public static string FilePath {
			get { return SavePath; }
			set {
				SavePath = value;
				Values = null;
			}
		}
		/// <summary>
		/// The values, read from the file if not yet.
		/// </summary>
		static Dictionary<string, string> GetValues () {
			if (Values == null) {
				Values = new Dictionary<string, string> ();
				if (File.Exists (SavePath)) {
					foreach (string line in File.ReadAllLines (SavePath)) {
						int i = line.IndexOf ('=');
						Values [line.Substring (0, i)] = line.Substring (i + 1);
					}
				}
			}
			return Values;
		}
		/// <summary>
		/// Whether the key has a value.
		/// </summary>
		public static bool HasKey (string key) {
			return GetValues ().ContainsKey (key);
		}
		/// <summary>
		/// A string, or the default.
		/// </summary>
		public static string GetString (string key, string defaultValue = "") {
			string value;
			return GetValues ().TryGetValue (key, out value) ? value : defaultValue;
		}
		/// <summary>
		/// Sets a string.
		/// </summary>
		public static void SetString (string key, string value) {
			GetValues () [key] = value;
		}
		/// <summary>
		/// An int, or the default.
		/// </summary>
		public static int GetInt (string key, int defaultValue = 0) {
			return HasKey (key) ? int.Parse (GetString (key)) : defaultValue;
		}
		/// <summary>
		/// Sets an int.
		/// </summary>
		public static void SetInt (string key, int value) {
			SetString (key, value.ToString ());
		}
		/// <summary>
		/// Writes the values to the file.
		/// </summary>
		public static void Save () {
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, string> pair in GetValues ()) {
				lines.Add (pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines (SavePath, lines);
		}
	}
}
