/*
 * Holds a short game state label that other analytics mediators attach to their events. It starts
 * as menu, and Init's listeners change it to pause, game_end, or back to menu on the pause, end
 * and restart signals.
 */
using JetBrains.Annotations;
using CalsaLio.Core.Signals;
namespace CalsaLio.Analytics.Models
{
	[UsedImplicitly]
	public class GameStateAnalyticsModel
	{
		[Inject]
		protected GamePauseSignal gamePause;
		[Inject]
		protected GameEndSignal gameEnd;
		[Inject]
		protected GameRestartSignal gameRestart;
		private string state = "menu";
		/// <summary>
		/// The protected setter and the virtual Init let subclasses add more states.
		/// </summary>
		public string State
		{
			get => state;
			protected set => state = value;
		}
		public virtual void Init()
		{
			gamePause.AddListener(OnGamePause);
			gameEnd.AddListener(OnGameEnd);
			gameRestart.AddListener(OnGameRestart);
		}
		private void OnGamePause()
		{
			State = "pause";
		}
		private void OnGameEnd()
		{
			State = "game_end";
		}
		private void OnGameRestart()
		{
			State = "menu";
		}
	}
}
