/*
 * Logs a one-off hscore_N event for each fixed threshold a new best score reaches. The highest
 * threshold already logged is kept in an IntPP, so no threshold is logged twice.
 */
using JetBrains.Annotations;
using CalsaLio.Utils.PlayerPrefs;
using CalsaLio.Score;
namespace CalsaLio.Analytics.Models
{
	[UsedImplicitly]
	public class HighScoreAnalyticsModel
	{
		private const string HIGHEST_SCORE_LOGGED_KEY = "CalsaLio.Analytics.Model.HighestScoreLogged";
		[Inject]
		private IAnalyticsService analytics;
		[Inject]
		private AnalyticsEventFactory factory;
		[Inject]
		private OnBestScoreChangeSignal onBestScoreChange;
		private readonly int[] highScoresToLog = new int[] {
			10,
			25,
			50,
			75,
			100,
			150,
			200,
			250,
			500,
			1000
		};
		private readonly IntPP highestScoreLogged = new IntPP(HIGHEST_SCORE_LOGGED_KEY, 0);
		public void Init()
		{
			onBestScoreChange.AddListener(OnBestScore);
		}
		private void OnBestScore(int newBestScore)
		{
			// Walks the thresholds in ascending order and stops at the first one above the score,
			// so the array must stay sorted. For example, a best of 60 with 25 stored checks 10,
			// 25 and 50, logs only hscore_50, and then stores 50.
			for (int i = 0; i < highScoresToLog.Length && highScoresToLog[i] <= newBestScore; i++)
			{
				int value = highScoresToLog[i];
				if (value > highestScoreLogged)
					LogHighScore(value);
			}
		}
		private void LogHighScore(int value)
		{
			analytics.LogEvent(factory.CreateEvent("hscore_" + value).ST1("gameplay"));
			highestScoreLogged.Value = value;
		}
	}
}
