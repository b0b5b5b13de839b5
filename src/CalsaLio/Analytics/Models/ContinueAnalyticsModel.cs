/*
 * Logs continue-flow events from signals and tracks whether a game has started. Init subscribes
 * the three handlers. Timer end and continue are logged directly, while
 * SkipContinueAnalyticsMediator reads the started flag to gate its shown event.
 */
using CalsaLio.Core.Signals;
using JetBrains.Annotations;
using CalsaLio.GameplayUI.Continue;

namespace CalsaLio.Analytics.Models
{
    [UsedImplicitly]
    public class ContinueAnalyticsModel
    {
        [Inject] private IAnalyticsService analytics;
        [Inject] private AnalyticsEventFactory factory;

        [Inject] private GameStartSignal gameStart;
        [Inject] private OnContinueCompleteSignal continueComplete;
        [Inject] private GameContinueSignal gameContinue;
        
        /// <summary>
        /// Only ever set to true, so after the first game start signal CanLogContinue stays true
        /// for the rest of this model's lifetime.
        /// </summary>
        private bool gameStarted;
        
        public void Init()
        {
            gameStart.AddListener(OnGameStart);
            continueComplete.AddListener(OnTimerComplete);
            gameContinue.AddListener(OnGameContinue);
        }

        private void OnGameStart()
        {
            gameStarted = true;
        }

        private void OnTimerComplete()
        {
            analytics.LogEvent(factory.CreateEvent("continue_time_end").ST1("gameplay").ST2("continue"));
        }
        
        private void OnGameContinue()
        {
            analytics.LogEvent(factory.CreateEvent("game_continued").ST1("gameplay"));
        }
        
        public bool CanLogContinue  => gameStarted;
    }
}
