/*
 * Base for the letter quest button mediators. On each click it hands the subclass's event name and
 * optional ST3 to LetterQuestAnalyticsModel, which does the logging.
 */
using CalsaLio.Analytics.Mediators.Base;
using CalsaLio.Analytics.Models;
using CalsaLio.Strange;

namespace CalsaLio.Analytics.Mediators.LetterQuest
{
    public abstract class LetterButtonAnalyticsMediatorBase<T> : ButtonAnalyticsMediatorBase<T> where T : HButton
    {
        [Inject] protected LetterQuestAnalyticsModel lettersAnalytics;

        protected abstract string OnClickEventName { get; }
        /// <summary>
        /// Null by default, so a subclass that doesn't override it passes no ST3.
        /// </summary>
        protected virtual string St3 => null;

        protected override void OnClick()
        {
            lettersAnalytics.LogAnalytics(OnClickEventName, St3);
        }
    }
}
