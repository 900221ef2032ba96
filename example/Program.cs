using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part that Unity does on a device: loads the scenes, runs the frames, feeds the
/// player's actions (one a line on standard input) and prints what the screen would show.
/// </summary>
public static class Host
{
	public const float FrameTime = 1f / 60;
	static readonly Vector3 touch = new Vector3(400, 300, 0);
	static readonly string[] swipes = { "up", "down", "left", "right" };
	static readonly Vector3[] swipeMoves = { new Vector3(0, 100, 0), new Vector3(0, -100, 0), new Vector3(-100, 0, 0), new Vector3(100, 0, 0) };

	static void Main () {
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Do(line);
		}
		Console.WriteLine(Engine.quit ? "The game quit." : "End of input.");
	}

	/// <summary>Registers the scenes, loads the first and then the main menu.</summary>
	public static void Start () {
		Engine.Reset();
		Scenes.Register();
		Engine.Load(0);
		Engine.Frame(FrameTime);
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		Wait(2 * FrameTime);
	}

	public static void Wait (float seconds) {
		for (int i = 0; i < Math.Round(seconds / FrameTime); i++) {
			Engine.Frame(FrameTime);
		}
	}

	static void Touch (Vector3 at, bool press, bool release) {
		Engine.SetInput(at, press, release);
		Engine.Frame(FrameTime);
	}

	/// <summary>A press and, a frame later, a release elsewhere; then the double tap's time runs out.</summary>
	public static void Swipe (Vector3 from, Vector3 to) {
		Touch(from, true, false);
		Touch(to, false, true);
		Wait(0.25f);
	}

	public static void Do (string line) {
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1] : "";
		switch (words.FirstOrDefault()) {
		case null:
			break;
		case "click" when words.Length > 1 && words.Skip(2).All(w => int.TryParse(w, out _)):
			Click(argument, words.Skip(2).Select(w => (object)int.Parse(w)).ToArray());
			break;
		case "tap":
			Touch(touch, true, false);
			Touch(touch, false, true);
			break;
		case "doubletap":
			for (int i = 0; i < 2; i++) {
				Touch(touch, true, false);
				Touch(touch, false, true);
			}
			break;
		case "swipe" when Array.IndexOf(swipes, argument) >= 0:
			Swipe(touch, touch + swipeMoves[Array.IndexOf(swipes, argument)]);
			break;
		case "key" when argument == "escape":
			Engine.SetInput(touch, false, false, KeyCode.Escape);
			Engine.Frame(FrameTime);
			break;
		case "wait" when float.TryParse(argument, out float seconds):
			Wait(seconds);
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("Unknown action: " + line.Trim());
			break;
		}
	}

	/// <summary>A press of the UI button wired to that public method of the scene's component.</summary>
	static void Click (string target, object[] args) {
		string[] parts = target.Split('.');
		Type type = typeof(GameManager).Assembly.GetType(parts[0]);
		MonoBehaviour component = type == null ? null : Engine.Find<MonoBehaviour>().FirstOrDefault(c => c.GetType() == type);
		MethodInfo method = type?.GetMethod(parts.Length > 1 ? parts[1] : "", BindingFlags.Public | BindingFlags.Instance);
		if (!component) {
			Console.WriteLine("No active " + parts[0] + " in the scene.");
		} else if (method == null || method.GetParameters().Length != args.Length) {
			Console.WriteLine("No button for " + target + " with " + args.Length + " argument(s).");
		} else {
			// As in Unity, an error in a button's method is logged and the game goes on.
			try {
				method.Invoke(component, args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
			Engine.Frame(FrameTime);
		}
	}

	static void Show () {
		Console.WriteLine("Scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " | state " + Game.gameState + " | time scale " + Time.timeScale + " | best score " + Game.bestScore);
		if (PlayerScript.instance && GamePlayGUI.instance) {
			PlayerScript runner = PlayerScript.instance;
			PlayerPowerManager powers = PlayerPowerManager.instance;
			Console.WriteLine("Runner: " + runner.gameObject.name + " in lane " + runner.currentLane + " at " + runner.transform.position + " | clip " + runner.GetComponent<Animation>().clip
				+ (runner.isRolling ? " | rolling" : "") + (runner.isBlinking ? " | blinking" : "") + " | camera at " + Camera.main.transform.position);
			string[] on = {
				powers.isMagnetEnabled ? "magnet" : null, powers.isJetpackEnabled ? "jetpack" : null, GamePlayGUI.instance.is2xMultiplier ? "2x" : null,
				runner.Shield.activeSelf ? "shield" : null, powers.isCoinDoublerActive ? "coin doubler" : null,
			};
			Console.WriteLine("Power-ups: " + string.Join(", ", on.Where(p => p != null).DefaultIfEmpty("none")) + " | coin bar " + GamePlayGUI.instance.coinFillBar.fillAmount.ToString("0.00")
				+ " | coin sound played " + SoundFxManager.instance.coinCollectSound.plays + " times | music " + (SoundFxManager.instance.gameMusic.isPlaying ? "on" : "off"));
			// What lies on the road in the next 100 units, by the tags the runner reacts to.
			var ahead = Engine.Find<Collider>().Where(c => c.tag != "Untagged" && c.tag != "Side Collider" && c.tag != "CoinCollector")
				.Select(c => (distance: c.transform.position.z - runner.transform.position.z, item: c)).Where(p => p.distance > -1 && p.distance < 100).OrderBy(p => p.distance)
				.Select(p => p.item.tag + " in lane " + Array.IndexOf(GameManager.instance.lanePositions, p.item.transform.position.x) + (p.item.transform.position.y > 10 ? " up high" : "") + " at +" + p.distance.ToString("0"));
			Console.WriteLine("Ahead: " + string.Join(", ", ahead.DefaultIfEmpty("nothing")));
		}
		Console.WriteLine("Shown:");
		foreach (GameObject root in new[] { Engine.Root("Canvas"), Engine.Root("Stage") }) {
			if (root) {
				ShowTree(root.transform, 1);
			}
		}
		Console.WriteLine("Ads asked for: " + string.Join(", ", AdManager.instence.requests.GroupBy(r => r).Select(g => g.Key + " x" + g.Count())));
		Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.saved.OrderBy(p => p.Key).Select(p => p.Key + "=" + p.Value)));
	}

	static void ShowTree (Transform t, int depth) {
		foreach (Transform child in t.children.Where(c => c.gameObject.activeSelf)) {
			Text text = child.GetComponent<Text>();
			Toggle toggle = child.GetComponent<Toggle>();
			Console.WriteLine(new string(' ', 2 * depth) + child.gameObject.name + (toggle ? (toggle.isOn ? " [x]" : " [ ]") : "") + (text ? " \"" + text.text + "\"" : ""));
			ShowTree(child, depth + 1);
		}
	}
}
