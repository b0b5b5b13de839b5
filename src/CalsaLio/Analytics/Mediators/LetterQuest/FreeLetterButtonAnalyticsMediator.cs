/*
 * Reports free letter button clicks by giving the shared letter button base the
 * free_letter_clicked event name, with no ST3.
 */
using CalsaLio.LetterCollection.Implementation.View.Buttons;

namespace CalsaLio.Analytics.Mediators.LetterQuest
{
    public class FreeLetterButtonAnalyticsMediator : LetterButtonAnalyticsMediatorBase<FreeLetterButton>
    {
        protected override string OnClickEventName => "free_letter_clicked";
    }
}
