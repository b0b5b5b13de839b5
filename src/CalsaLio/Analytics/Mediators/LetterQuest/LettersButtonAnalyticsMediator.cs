/*
 * Logs show and click events for the letters button, both tagged with the current game state. The
 * click path goes through the base class by overriding St3, while the show handler is attached
 * here on register and detached on remove.
 */
using CalsaLio.Analytics.Models;
using CalsaLio.LetterCollection.Implementation.View.Buttons;
using strange.extensions.mediation.impl;

namespace CalsaLio.Analytics.Mediators.LetterQuest
{
    public class LettersButtonAnalyticsMediator : LetterButtonAnalyticsMediatorBase<LettersButton>
    {
        [Inject] private GameStateAnalyticsModel gameStateAnalytics;

        protected override string OnClickEventName => "letters_button_clicked";
        protected override string St3 => gameStateAnalytics.State;

        public override void OnRegister()
        {
            base.OnRegister();
            View.OnShow += OnButtonShown;
        }

        public override void OnRemove()
        {
            base.OnRemove();
            View.OnShow -= OnButtonShown;
        }

        private void OnButtonShown()
        {
            lettersAnalytics.LogAnalytics("letters_button_show", gameStateAnalytics.State);
        }
    }
}
