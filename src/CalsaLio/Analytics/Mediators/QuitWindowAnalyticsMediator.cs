/*
 * Tracks the quit prompt: it logs game_exit_displayed when the mediator registers and game_exit_no
 * when it is removed, unless the app is quitting.
 */
using CalsaLio.Quit;
using CalsaLio.Strange;

namespace CalsaLio.Analytics.Mediators
{
    public class QuitWindowAnalyticsMediator : HMediator<QuitWindow>
    {
        [Inject] private IAnalyticsService analytics;
        [Inject] private AnalyticsEventFactory factory;
        private bool isQuitting;

        public override void OnRegister()
        {
            analytics.LogEvent(factory.CreateEvent("game_exit_displayed").ST1("menu").ST2("exit"));
        }

        public override void OnRemove()
        {
            if (!isQuitting)
                analytics.LogEvent(factory.CreateEvent("game_exit_no").ST1("menu").ST2("exit"));
        }

        /// <summary>
        /// Unity calls this as the application exits, so a removal during shutdown isn't counted as
        /// choosing not to quit.
        /// </summary>
        private void OnApplicationQuit()
        {
            isQuitting = true;
        }
    }
}
