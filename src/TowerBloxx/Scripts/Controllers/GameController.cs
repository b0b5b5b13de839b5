/*
 * Tracks whether a session has started, ended, been won or been continued, and connects those
 * flags to the HApi gameplay callbacks and the GameEvents hooks. StartGame runs HApi's start once.
 * GameOver is ignored unless the game is running and was neither won nor continued; otherwise it
 * shakes the camera, raises OnGameOver, reports the loss and saves the score. A continue clears
 * the over and won flags and sets IsGameContinued, which TouchController clears on the next touch,
 * so losses are ignored until the player touches again.
 */
using DG.Tweening;
using CalsaLio.API;
using CalsaLio.Utils;
using TowerBloxx.Scripts.Config;
using TowerBloxx.Scripts.Gameplay.Arm;
using TowerBloxx.Scripts.Map;
using TowerBloxx.Scripts.Utils;
using UnityEngine;

namespace TowerBloxx.Scripts.Controllers
{
	/// <summary>
	/// Handles game cycle such as start, over etc.
	/// </summary>
	public class GameController : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake. IsGameRunning and other scripts dereference it, so using it before any
		/// Awake has run throws a NullReferenceException.
		/// </summary>
		public static GameController Instance;

		public bool IsGameWon;
		/// <summary>
		/// While true, GameOver returns early.
		/// </summary>
		public bool IsGameContinued;

		public bool IsGameStarted { get; private set; }
		public bool IsGameOver { get; private set; }

		void Awake()
		{
			Instance = this;
		}

		void Start()
		{
			// Makes the scene start at normal speed even if a pause left the time scale at 0.
			Time.timeScale = 1;
			HApi.Gameplay.OnGamePause += OnPause;
			HApi.Gameplay.OnGameContinue += OnContinue;

			// The dev action finds the rope by the "Line" tag and switches its CircleMovement and
			// its swing together, so the hook either both moves and swings or stays still.
			HApi.Development.AddCustomDevAction("Enable/Disable Hook",
			                                    () =>
				                                    {
					                                    Rope rope =
						                                    GameObject.FindGameObjectWithTag("Line").GetComponent<Rope>();

					                                    if (rope)
					                                    {
						                                    if (rope.IsEnabled)
						                                    {
							                                    rope.transform.GetComponent<CircleMovement>().enabled =
								                                    false;
							                                    rope.DisableSwing();
						                                    }
						                                    else
						                                    {
							                                    rope.transform.GetComponent<CircleMovement>().enabled =
								                                    true;
							                                    rope.EnableSwing();
						                                    }
					                                    }
				                                    }, "Game");

			IsGameContinued = false;
		}

		void OnDestroy()
		{
			// Assigning null drops every OnGameContinue subscriber, not just this one. The HApi
			// handlers are removed so a destroyed controller is no longer called.
			GameEvents.OnGameContinue = null;
			HApi.Gameplay.OnGamePause -= OnPause;
			HApi.Gameplay.OnGameContinue -= OnContinue;
			HApi.Development.RemoveCustomDevAction("Enable/Disable Hook");
		}

		public void StartGame()
		{
			// The guard makes repeated calls harmless.
			if (!IsGameStarted)
			{
				HApi.Gameplay.StartGame();
				IsGameStarted = true;
			}
		}

		public void GameOver()
		{
			if (!IsGameRunning() || IsGameWon || IsGameContinued)
			{
				return;
			}

			// Scores below 3 shake after 0.1 s and higher scores after 0.7 s. For example, a score
			// of 2 gives 0.1 s and a score of 5 gives 0.7 s.
			float shakeDelay = Score.Instance.CurrentLevelScore < 3 ? 0.1f : 0.7f;


			GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
			// DOTween shake arguments are a duration of 0.3 s, strength 1, vibrato 10 and
			// randomness 90.
			camera.transform.DOShakePosition(0.3f,
			                                 1,
			                                 10,
			                                 90)
			      .SetDelay(shakeDelay);


			GameEvents.OnGameOver?.Invoke();


			// IsGameOver is only set after this, so OnGameOver subscribers and HApi still see the
			// game as running.
			HApi.Gameplay.LoseGame(null);
			Score.Instance.UpdateSave();

			IsGameOver = true;
		}

		/// <summary>
		/// A time scale of 0 also makes Hook ignore touches.
		/// </summary>
		void OnPause(bool paused)
		{
			if (paused)
			{
				Time.timeScale = 0;
			}
			else
			{
				Time.timeScale = 1;
			}
		}

		/// <summary>
		/// Clearing IsGameOver makes IsGameRunning true again once the game has started.
		/// </summary>
		void OnContinue()
		{
			IsGameOver = false;
			IsGameWon = false;
			IsGameContinued = true;

			GameEvents.OnGameContinue?.Invoke();
		}

		public void NextLevel()
		{
			MapController.Instance.ShowLevelCompleteAnimation();
		}

		public static bool IsGameRunning()
		{
			return Instance.IsGameStarted && !Instance.IsGameOver;
		}
	}
}
