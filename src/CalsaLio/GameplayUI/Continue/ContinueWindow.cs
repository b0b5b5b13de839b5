/*
 * Runs a countdown while open. Open resets it to the countdown field and shows the window, and at
 * zero the window dispatches OnContinueCompleteSignal and hides itself. The continue button hides
 * the window and dispatches GameContinueSignal, while the skip button only hides it and sends
 * neither signal.
 */
using strange.extensions.mediation.impl;
using CalsaLio.Core.Signals;
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.GameplayUI.Continue
{
	/// <summary>
	/// The continue screen opened on a loss: a countdown, a continue button and a skip button.
	/// </summary>
	public class ContinueWindow : View
	{
		[Inject] private OnContinueCompleteSignal continueComplete;
		[Inject] private GameContinueSignal gameContinue;

		[SerializeField] private Button continueButton;
		[SerializeField] private SkipContinueButton skipButton;
		[SerializeField] private float countdown = 5f;

		private float timeLeft;

		protected override void Awake()
		{
			base.Awake();
			continueButton.onClick.AddListener(Continue);
			skipButton.OnClick += Close;
		}

		public void Open()
		{
			timeLeft = countdown;
			gameObject.SetActive(true);
		}

		/// <summary>
		/// Unity calls this only while the object is active, so Close also stops the countdown
		/// until the next Open.
		/// </summary>
		private void Update()
		{
			timeLeft -= Time.deltaTime;

			if (timeLeft <= 0)
			{
				continueComplete.Dispatch();
				Close();
			}
		}

		private void Continue()
		{
			Close();
			gameContinue.Dispatch();
		}

		private void Close()
		{
			gameObject.SetActive(false);
		}
	}
}
