using System;
using System.Globalization;
using System.IO;
using System.Linq;
using CalsaLio.API;
using TowerBloxx.Scripts.Controllers;
using TowerBloxx.Scripts.Gameplay;
using TowerBloxx.Scripts.Gameplay.Arm;
using TowerBloxx.Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The start: loads the scene, then reads typed commands, one a line, and drives the game as
	/// the engine and a player would.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Host.PrefsFile = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "TowerGame", "prefs.json");
			Scene.Load(args.Contains("--levels"));
			Console.WriteLine("Tower game loaded. Commands: tap, aim, wait S, click NAME, show NAME, close NAME, background, foreground, dev NAME, chromakey on|off, status, quit");
			string line;
			while ((line = Console.ReadLine()) != null && Run(line.Trim()))
			{
			}
			if (line == null)
				Run("quit");
		}

		/// <summary>
		/// Runs one command, then a frame; false once the app has quit.
		/// </summary>
		public static bool Run(string line)
		{
			string[] words = line.Split(' ', 2);
			string argument = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "":
					return true;
				case "tap":
					Host.PointerDown(Scene.GameArea);
					Console.WriteLine("tapped");
					break;
				case "aim":
					Aim();
					break;
				case "wait":
					if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
						return Error("wait takes a number of seconds");
					Host.Run(seconds);
					Console.WriteLine($"waited {seconds} s");
					break;
				case "click":
					GameObject target = Active(argument);
					if (target?.GetComponent<Toggle>() is Toggle toggle)
						toggle.isOn = !toggle.isOn;
					else if (target?.GetComponent<Button>() is Button button)
						button.onClick.Invoke();
					else
						return Error("no button or toggle shown named " + argument);
					Console.WriteLine("clicked " + argument);
					break;
				case "show":
					GameObject hidden = Host.Find(argument);
					if (hidden == null)
						return Error("no object named " + argument);
					hidden.SetActive(true);
					Console.WriteLine("shown " + argument);
					break;
				case "close":
					GameObject window = Active(argument);
					if (window == null)
						return Error("no window shown named " + argument);
					UnityEngine.Object.Destroy(window);
					Console.WriteLine("closed " + argument);
					break;
				case "background":
				case "foreground":
					Host.Pause(words[0] == "background");
					Console.WriteLine("app in the " + words[0]);
					break;
				case "dev":
					if (!HApi.Development.RunCustomDevAction(argument))
						return Error("no developer action named " + argument);
					Console.WriteLine("ran " + argument);
					break;
				case "chromakey":
					if (argument != "on" && argument != "off")
						return Error("chromakey takes on or off");
					HApi.Development.SwitchChromakey(argument == "on");
					Console.WriteLine("chromakey " + argument);
					break;
				case "status":
					Console.WriteLine(Status());
					break;
				case "quit":
					Application.Quit();
					Console.WriteLine("quit");
					return false;
				default:
					return Error("unknown command " + words[0]);
			}
			Host.Frame();
			return true;
		}

		static bool Error(string message)
		{
			Console.WriteLine("error: " + message);
			return true;
		}

		static GameObject Active(string name)
		{
			GameObject found = Host.Find(name);
			return found != null && found.activeInHierarchy ? found : null;
		}

		/// <summary>
		/// Waits until the block on the hook is idle and centred over the tower's top block, then
		/// taps, as a player watching the screen does.
		/// </summary>
		static void Aim()
		{
			bool ready = Host.RunUntil(() =>
			{
				Block block = UnityEngine.Object.FindObjectOfType<Hook>()?.GetComponentInChildren<Block>();
				return block != null && block.State == Block.BlockState.Idle && Time.timeScale > 0
				       && Mathf.Abs(block.transform.position.x - Block.TowerObject.GetLastBlockCenter())
				       < LevelController.Instance.GetSettingsForCurrentStage().PerfectThreshold / 2;
			}, 30);
			if (!ready)
			{
				Error("no block to aim");
				return;
			}
			Host.PointerDown(Scene.GameArea);
			Console.WriteLine("aimed and tapped");
		}

		public static string Status()
		{
			var save = HApi.Gameplay.GetCustomSave<CustomSave>();
			GameObject tower = GameObject.FindGameObjectWithTag("BaseBlock");
			int blocks = tower == null ? 0 : Enumerable.Range(0, tower.transform.childCount)
				.Count(i => tower.transform.GetChild(i).GetComponent<Rigidbody2D>() != null);
			return $"score {Score.Instance.CurrentScore}, best {HApi.Gameplay.GetBestScore()}, level {save.CurrentLevelIndex}, "
			       + $"stage {LevelController.Instance.CurrentStageId}, blocks in tower {blocks}, started {GameController.Instance.IsGameStarted}, "
			       + $"over {GameController.Instance.IsGameOver}, won {GameController.Instance.IsGameWon}, camera height {Camera.main.transform.position.y:0.00}";
		}
	}
}
