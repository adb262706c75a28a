using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, on a save file of its own, and boots it into chapter select.
/// </summary>
public abstract class GameTest {
	/// <summary>
	/// The save file of the tests.
	/// </summary>
	protected static readonly string SavePath = Path.Combine (Path.GetTempPath (), "PlayerPrefsTests.txt");

	/// <summary>
	/// A new game, booted.
	/// </summary>
	protected GameTest () {
		File.Delete (SavePath);
		PlayerPrefs.FilePath = SavePath;
		DataManager.IsGamePause = false;
		Scene.Build ();
		Run ("wait 2");
	}
	/// <summary>
	/// Runs an example command.
	/// </summary>
	protected static string Run (string line) {
		return Program.Run (line);
	}
	/// <summary>
	/// The object at a path.
	/// </summary>
	protected static GameObject Obj (string path) {
		return Host.Find (path);
	}
	/// <summary>
	/// Whether the object at a path is shown.
	/// </summary>
	protected static bool Shown (string path) {
		return Host.Find (path).activeInHierarchy;
	}
	/// <summary>
	/// The text at a path.
	/// </summary>
	protected static string TextOf (string path) {
		return Host.Find (path).GetComponent<Text> ().text;
	}
	/// <summary>
	/// Opens main chapter i (unlocking it) and starts it.
	/// </summary>
	protected static void StartMainChapter (int i) {
		DataManager.Self.SaveMainCapterI = i;
		Run ("click SelectCapterPanel/MainChapterBtns/" + i);
		Run ("click CapterPanel/StartGameBtn");
	}
	/// <summary>
	/// Makes the billing stand-in answer paid.
	/// </summary>
	protected static void AnswerPaid () {
		Payment.Self.IsAnswerPay = true;
	}
}
