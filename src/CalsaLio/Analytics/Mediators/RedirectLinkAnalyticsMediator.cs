/*
 * Logs shown and clicked events for a redirect link button under gameplay/result, with ST3 naming
 * which link it is. The show handler is attached before base registration and removed before base
 * removal, and both paths share SendEvent.
 */
using CalsaLio.GameplayUI.RedirectLinks;
using CalsaLio.Strange;

namespace CalsaLio.Analytics.Mediators
{
    public class RedirectLinkAnalyticsMediator : HButtonMediator<RedirectLinkButton>
    {
        [Inject] private IAnalyticsService analytics;
        [Inject] private AnalyticsEventFactory factory;

        public override void OnRegister()
        {
            View.OnShow += OnShowButton;
            base.OnRegister();
        }

        private void OnShowButton()
        {
            SendEvent("redirect_button_shown");
        }

        protected override void OnClick()
        {
            SendEvent("redirect_button_clicked");
        }

        private void SendEvent(string eventName)
        {
            analytics.LogEvent(factory.CreateEvent(eventName).ST1("gameplay").ST2("result").ST3(GetButtonAnalyticsType()));
        }

        /// <summary>
        /// Maps the view's link type to its analytics label: FacebookEvbeTia gives facebook_ttg and
        /// MoreEvbeTia gives more_ttg. Any other type gives an empty string rather than null.
        /// </summary>
        private string GetButtonAnalyticsType()
        {
            switch (View.Type)
            {
                case RedirectLinkType.FacebookEvbeTia:
                    return "facebook_ttg";
                case RedirectLinkType.MoreEvbeTia:
                    return "more_ttg";
            }

            return string.Empty;
        }

        public override void OnRemove()
        {
            View.OnShow -= OnShowButton;
            base.OnRemove();
        }
    }
}
