using System;
using CalsaLio.Core.Signals;
using CalsaLio.GameplayUI.Continue;
using CalsaLio.Score;
using CalsaLio.Utils;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.API
{
	/// <summary>
	/// The game cycle: start, loss, levels, score, the game's save and sounds.
	/// </summary>
	[UsedImplicitly]
	public class GameplayApi
	{
		[Inject] private GameStartSignal gameStart;
		[Inject] private GameEndSignal gameEnd;
		[Inject] private GamePauseSignal gamePause;
		[Inject] private GameContinueSignal gameContinue;
		[Inject] private OnBestScoreChangeSignal bestScoreChange;
		[Inject] private ScoreModel score;
		[Inject] private ContinueWindow continueWindow;
		[Inject] private AudioSource audioSource;

		private Action onContinue;

		/// <summary>
		/// True when the app goes to the background, false when it returns.
		/// </summary>
		public event Action<bool> OnGamePause;
		public event Action OnGameContinue;

		public int CurrentLevel { get; private set; }

		[PostConstruct]
		private void Listen()
		{
			PauseManager.OnPause += OnPause;
			gameContinue.AddListener(OnContinue);
		}

		public void StartGame()
		{
			score.CurrentScore = 0;
			gameStart.Dispatch();
		}

		/// <summary>
		/// Counts the game, keeps the best score and opens the continue screen; onContinue runs if
		/// the player continues.
		/// </summary>
		public void LoseGame(Action onContinue)
		{
			this.onContinue = onContinue;
			score.GamesPlayed.Value++;
			KeepBestScore();
			gameEnd.Dispatch();
			continueWindow.Open();
		}

		public void EndLevel()
		{
			KeepBestScore();
		}

		public void NewLevel(Action callback)
		{
			callback();
		}

		public void SetCurrentLevel(int level)
		{
			CurrentLevel = level;
		}

		public void SetCurrentScore(int value)
		{
			score.CurrentScore = value;
		}

		public int GetBestScore()
		{
			return score.BestScore;
		}

		/// <summary>
		/// The save last set for T, kept in PlayerPrefs across sessions; a new one before any.
		/// </summary>
		public T GetCustomSave<T>() where T : new()
		{
			string json = PlayerPrefs.GetString(CustomSaveKey<T>());
			return json == "" ? new T() : JsonUtility.FromJson<T>(json);
		}

		public void SetCustomSave<T>(T save)
		{
			PlayerPrefs.SetString(CustomSaveKey<T>(), JsonUtility.ToJson(save));
		}

		public void PlaySfx(AudioClip clip)
		{
			audioSource.PlayOneShot(clip);
		}

		private static string CustomSaveKey<T>()
		{
			return "CalsaLio.CustomSave." + typeof(T).Name;
		}

		private void KeepBestScore()
		{
			if (score.CurrentScore > score.BestScore)
			{
				score.BestScore.Value = score.CurrentScore;
				bestScoreChange.Dispatch(score.CurrentScore);
			}
		}

		private void OnPause(bool paused)
		{
			if (paused)
				gamePause.Dispatch();
			OnGamePause?.Invoke(paused);
		}

		private void OnContinue()
		{
			OnGameContinue?.Invoke();
			onContinue?.Invoke();
		}
	}
}
