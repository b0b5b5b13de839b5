/*
 * Reports speed-up button clicks by giving the shared letter button base the
 * letters_speedup_clicked name, with no ST3.
 */
using CalsaLio.LetterCollection.Implementation.View.Buttons;

namespace CalsaLio.Analytics.Mediators.LetterQuest
{
    public class SpeedUpButtonAnalyticsMediator : LetterButtonAnalyticsMediatorBase<SpeedItUpButton>
    {
        protected override string OnClickEventName => "letters_speedup_clicked";
    }
}
