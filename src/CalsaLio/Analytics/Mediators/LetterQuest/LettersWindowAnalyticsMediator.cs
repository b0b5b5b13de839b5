/*
 * Reports closing the letters window through LetterQuestAnalyticsModel and picks the event name
 * from the window's current state.
 */
using CalsaLio.Analytics.Mediators.Base;
using CalsaLio.Analytics.Models;
using CalsaLio.LetterCollection.Implementation.View;
using strange.extensions.mediation.impl;

namespace CalsaLio.Analytics.Mediators.LetterQuest
{
    public class LettersWindowAnalyticsMediator : WindowAnalyticsMediatorBase<LettersWindow>
    {
        [Inject] private LetterQuestAnalyticsModel lettersAnalyticsModel;

        protected override void LogCloseEvent()
        {
            // Any state other than NORMAL counts as the timer view; for example, a window closed
            // while it shows the timer logs letters_timer_closed.
            string eventName = View.State == States.NORMAL ? "letters_screen_closed" : "letters_timer_closed";
            lettersAnalyticsModel.LogAnalytics(eventName);
        }
    }
}
