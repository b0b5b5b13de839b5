/*
 * Shared helpers for tests that drive the loaded scene. Load silences host echo and loads the
 * scene, and Run passes each console command to Program in order. The properties read live game
 * state through singletons, the injection context, tags and named objects. Land and Miss mix
 * commands with Host.RunUntil waits and assertions, taking a round to a scored landing or to a
 * loss. All of this state is static, which is why the assembly turns off test parallelization.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using strange.extensions.context.impl;
using TMPro;
using TowerBloxx.Scripts.Controllers;
using TowerBloxx.Scripts.Gameplay;
using TowerBloxx.Scripts.Gameplay.Arm;
using TowerBloxx.Scripts.Utils;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Loads the start's scene and plays it as a player does.
	/// </summary>
	public abstract class Play
	{
		protected static void Load(bool levels = false)
		{
			Host.Echo = false;
			Scene.Load(levels);
		}

		protected static void Run(params string[] commands)
		{
			foreach (string command in commands)
				Program.Run(command);
		}

		protected static List<string> Events => Scene.Analytics.Events;

		protected static T Get<T>() => Context.firstContext.injectionBinder.GetInstance<T>();

		protected static GameController Game => GameController.Instance;

		protected static Block HookBlock => Object.FindObjectOfType<Hook>()?.GetComponentInChildren<Block>();

		protected static Transform Find(string name) => Host.Find(name)?.transform;

		/// <summary>
		/// Reads a TextMeshProUGUI first and falls back to a legacy UI Text on the same named
		/// object.
		/// </summary>
		protected static string Text(string name) => Host.Find(name).GetComponent<TextMeshProUGUI>()?.text ?? Host.Find(name).GetComponent<UnityEngine.UI.Text>().text;

		protected static int TowerBlocks
		{
			get
			{
				Transform tower = GameObject.FindGameObjectWithTag("BaseBlock").transform;
				// Counts only the children that carry a Rigidbody2D, so other children of the
				// BaseBlock-tagged object are left out.
				return Enumerable.Range(0, tower.childCount).Count(i => tower.GetChild(i).GetComponent<Rigidbody2D>() != null);
			}
		}

		protected static int Sounds(string clip) => Host.Output.Count(line => line == "sound: " + clip);

		/// <summary>
		/// Aims, taps and waits until the block counts.
		/// </summary>
		protected static void Land(int blocks = 1)
		{
			for (int i = 0; i < blocks; i++)
			{
				// Takes the score before aiming, so each pass waits for its own increase and not
				// for an earlier one.
				int score = Score.Instance.CurrentScore;
				Run("aim");
				Assert.True(Host.RunUntil(() => Score.Instance.CurrentScore > score, 5));
				Assert.Empty(Host.Errors);
			}
		}

		/// <summary>
		/// Taps while the block swings far beside the tower and waits for the loss.
		/// </summary>
		protected static void Miss()
		{
			// Waits until the held block is idle and more than 2.2 units to the side of the
			// tower's last block centre, so the tap cannot land it.
			Assert.True(Host.RunUntil(() => HookBlock?.State == Block.BlockState.Idle
			                                 && Mathf.Abs(HookBlock.transform.position.x - Block.TowerObject.GetLastBlockCenter()) > 2.2f, 30));
			Run("tap");
			Assert.True(Host.RunUntil(() => Game.IsGameOver, 5));
		}
	}
}
