/*
 * Builds the app-wide Strange context the first time this view wakes, and only then. Services the
 * host app puts in the public fields are bound as given values, while the config service, models,
 * signals and API classes are bound as singletons. Each listed button, toggle or window type is
 * given an analytics mediator. The API singletons are then published through HApi's static fields
 * and the analytics models are pulled from the binder and initialised. Store is injected last, so
 * it sees every binding made above.
 */
using strange.extensions.context.impl;
using strange.extensions.injector.impl;
using CalsaLio.Ads.API.Models;
using CalsaLio.Analytics;
using CalsaLio.Analytics.Mediators;
using CalsaLio.Analytics.Mediators.LetterQuest;
using CalsaLio.Analytics.Models;
using CalsaLio.API;
using CalsaLio.Config;
using CalsaLio.Core.Signals;
using CalsaLio.Economy.Bonuses.Currency;
using CalsaLio.Economy.Customization;
using CalsaLio.GameplayUI.BottomMenu;
using CalsaLio.GameplayUI.Continue;
using CalsaLio.GameplayUI.CrossPromo.Implementation;
using CalsaLio.GameplayUI.Leaderboards;
using CalsaLio.GameplayUI.Rater.API;
using CalsaLio.GameplayUI.RedirectLinks;
using CalsaLio.GDPR.API.Windows;
using CalsaLio.Leaderboards;
using CalsaLio.LetterCollection.Implementation.View;
using CalsaLio.LetterCollection.Implementation.View.Buttons;
using CalsaLio.Purchases.Implementation.RestorePurchases;
using CalsaLio.Purchases.Implementation.Signals.IOS;
using CalsaLio.Quit;
using CalsaLio.Score;
using CalsaLio.Settings;
using UnityEngine;

namespace CalsaLio.Strange
{
	/// <summary>
	/// The SDK's context: binds the services the app hands in, the SDK's signals, models and API,
	/// and each view's analytics mediator, then starts the analytics models. The first one lives
	/// across scene loads; a later copy removes itself.
	/// </summary>
	public class SDKContextView : ContextView
	{
		/// <summary>
		/// Read once in Awake, so these must be assigned before it runs; reassigning a field later
		/// does not change what the binder injects.
		/// </summary>
		public IAnalyticsService AnalyticsService;
		public IAdsEnabledModel AdsEnabledModel;
		/// <summary>
		/// The store; it is injected, so it answers the purchases signals.
		/// </summary>
		public object Store;

		[SerializeField] private ContinueWindow continueWindow;

		private void Awake()
		{
			// A context already exists, as when RestartButton reloads the scene while the first
			// SDK object survives; this copy is destroyed and binds nothing.
			if (Context.firstContext != null)
			{
				Destroy(gameObject);
				return;
			}

			// Keeps this object alive across scene loads, and with it the context and its
			// singletons.
			DontDestroyOnLoad(gameObject);
			context = new Context();
			InjectionBinder binder = context.injectionBinder;

			binder.Bind<IAnalyticsService>().ToValue(AnalyticsService);
			binder.Bind<IAdsEnabledModel>().ToValue(AdsEnabledModel);
			binder.Bind<AudioSource>().ToValue(GetComponent<AudioSource>());
			binder.Bind<ContinueWindow>().ToValue(continueWindow);
			// A singleton, so every GetConfig caller shares one cache and so one instance per
			// config type.
			binder.Bind<IConfigService>().To<ConfigService>().ToSingleton();
			// Bound first as a concrete singleton so that IScoreModel below can be bound to that
			// same instance. CurrencyBonusModel reads CurrentScore through the interface, while
			// only ScoreModel exposes the setter.
			binder.Bind<ScoreModel>().ToSingleton();
			binder.Bind<IScoreModel>().ToValue(binder.GetInstance<ScoreModel>());
			binder.Bind<ICurrencyBonusModel>().To<CurrencyBonusModel>().ToSingleton();
			binder.Bind<AnalyticsEventFactory>().ToSingleton();

			// Signals are singletons so that a dispatcher and its listeners inject the same
			// object; RestartButton and ContinueWindow dispatch through these.
			binder.Bind<GameStartSignal>().ToSingleton();
			binder.Bind<GameEndSignal>().ToSingleton();
			binder.Bind<GamePauseSignal>().ToSingleton();
			binder.Bind<GameRestartSignal>().ToSingleton();
			binder.Bind<GameContinueSignal>().ToSingleton();
			binder.Bind<OnContinueCompleteSignal>().ToSingleton();
			binder.Bind<OnBestScoreChangeSignal>().ToSingleton();
			binder.Bind<OnCustomizationActivatedSignal>().ToSingleton();
			binder.Bind<OnCustomizationUnlockedSignal>().ToSingleton();
			binder.Bind<OnCustomizationUnlockFailedSignal>().ToSingleton();
			binder.Bind<OnRestoreClickSignal>().ToSingleton();
			binder.Bind<OnRestoreClickAfterRestoreSignal>().ToSingleton();
			binder.Bind<OnIOSRestoreCompleteSignal>().ToSingleton();
			binder.Bind<OnIOSRestoreFailureSignal>().ToSingleton();

			binder.Bind<AdsEnabledAnalyticsModel>().ToSingleton();
			binder.Bind<ContinueAnalyticsModel>().ToSingleton();
			binder.Bind<CustomizationAnalyticsModel>().ToSingleton();
			binder.Bind<GameStateAnalyticsModel>().ToSingleton();
			binder.Bind<HighScoreAnalyticsModel>().ToSingleton();
			binder.Bind<IOSRestoreAnalyticsModel>().ToSingleton();
			binder.Bind<LaunchAnalyticsModel>().ToSingleton();
			binder.Bind<LetterQuestAnalyticsModel>().ToSingleton();
			binder.Bind<RateButtonAnalyticsModel>().ToSingleton();

			binder.Bind<GameplayApi>().ToSingleton();
			binder.Bind<UtilsApi>().ToSingleton();
			binder.Bind<DevelopmentApi>().ToSingleton();

			// The context creates the named mediator for each view of that type as it registers,
			// so a view type with no line here gets no analytics mediator.
			context.mediationBinder.Bind<CrossPromoButton>().To<CrossPromoAnalyticsMediator>();
			context.mediationBinder.Bind<CurrencyBonusButton>().To<CurrencyBonusAnalyticsMediator>();
			context.mediationBinder.Bind<CustomizationButton>().To<CustomizationButtonAnalyticsMediator>();
			context.mediationBinder.Bind<LeaderboardButton>().To<LeaderboardButtonAnalyticsMediator>();
			context.mediationBinder.Bind<LeaderboardWindow>().To<LeaderboardWindowAnalyticsMediator>();
			context.mediationBinder.Bind<FreeLetterButton>().To<FreeLetterButtonAnalyticsMediator>();
			context.mediationBinder.Bind<LettersButton>().To<LettersButtonAnalyticsMediator>();
			context.mediationBinder.Bind<LettersWindow>().To<LettersWindowAnalyticsMediator>();
			context.mediationBinder.Bind<SpeedItUpButton>().To<SpeedUpButtonAnalyticsMediator>();
			context.mediationBinder.Bind<MusicToggle>().To<MusicAnalyticsMediator>();
			context.mediationBinder.Bind<SfxToggle>().To<SfxAnalyticsMediator>();
			context.mediationBinder.Bind<PrivacyPolicyButton>().To<PrivacyPolicyButtonAnalyticsMediator>();
			context.mediationBinder.Bind<QuitWindow>().To<QuitWindowAnalyticsMediator>();
			context.mediationBinder.Bind<RaterButton>().To<RateButtonAnalyticsMediator>();
			context.mediationBinder.Bind<RedirectLinkButton>().To<RedirectLinkAnalyticsMediator>();
			context.mediationBinder.Bind<RestartButton>().To<RestartButtonAnalyticsMediator>();
			context.mediationBinder.Bind<RestorePurchasesButton>().To<RestorePurchasesAnalyticsMediator>();
			context.mediationBinder.Bind<SettingsButton>().To<SettingsButtonAnalyticsMediator>();
			context.mediationBinder.Bind<SettingsWindow>().To<SettingsWindowAnalyticsMediator>();
			context.mediationBinder.Bind<SkipContinueButton>().To<SkipContinueAnalyticsMediator>();
			context.mediationBinder.Bind<TermsUpdateWindow>().To<TermsUpdateWindowAnalyticsMediator>();

			// Published through static fields so that code outside injection, such as
			// AudioController calling HApi.Gameplay.PlaySfx, reaches the same singletons the
			// binder holds.
			HApi.Gameplay = binder.GetInstance<GameplayApi>();
			HApi.Utils = binder.GetInstance<UtilsApi>();
			HApi.Development = binder.GetInstance<DevelopmentApi>();

			// Runs after all bindings so that each model's injections resolve; GetInstance on a
			// singleton binding returns the instance already bound, not a new one.
			binder.GetInstance<AdsEnabledAnalyticsModel>().Init();
			binder.GetInstance<ContinueAnalyticsModel>().Init();
			binder.GetInstance<CustomizationAnalyticsModel>().Init();
			binder.GetInstance<GameStateAnalyticsModel>().Init();
			binder.GetInstance<HighScoreAnalyticsModel>().Init();
			binder.GetInstance<IOSRestoreAnalyticsModel>().Init();
			binder.GetInstance<LaunchAnalyticsModel>().Init();
			// Injected last, once every signal is bound, so Store's injected fields get the same
			// singleton instances the SDK dispatches.
			binder.Inject(Store);
		}
	}
}
