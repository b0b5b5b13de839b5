/*
 * Start screen. With levels disabled, Start begins the game at once; otherwise the first
 * OnTouchDown event calls StartGame. StartGame sets up the world, starts the GameController, hides
 * the play button, shows the tutorial, saves the score total and hides the prompt text. The prompt
 * pops in with a repeating pulse on enable and shrinks away on disable.
 */
using DG.Tweening;
using TMPro;
using TowerBloxx.Scripts.Controllers;
using TowerBloxx.Scripts.Gameplay;
using TowerBloxx.Scripts.Utils;
using UnityEngine;

namespace TowerBloxx.Scripts.Views
{
	public class StartView : MonoBehaviour
	{

		[SerializeField]
		private GameObject startGameButton;
		
		[SerializeField]
		private GameObject map;
		
		[SerializeField]
		private GameObject tutorial;

		[SerializeField] private World world;

		[SerializeField] 
		private TextMeshProUGUI text;
		
		/// <summary>
		/// Keeps the prompt's pulse loop running while set.
		/// </summary>
		private bool isEnabled;

		private void OnEnable()
		{
			ShowText();
		}
		
		private void OnDisable()
		{
			text.transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack).onComplete += 
				() =>
				{
					text.gameObject.SetActive(false);
					isEnabled = false;
				};
		}

		public void StartGame()
		{
			world.SetupWorld();
			GameController.Instance.StartGame();
			startGameButton.GetComponent<PlayButton>().Hide();
			tutorial.SetActive(true);
			// Adds Score's current run score to the saved total.
			Score.Instance.UpdateSave();
			// Unsubscribing makes later touches do nothing here; it is harmless when StartGame ran
			// directly, since removing an absent handler does nothing.
			GameEvents.OnTouchDown -= StartGame;
			HideText();
		}
		
		void Start()
		{
			if (! LevelController.Instance.Config.IsLevelsEnabled)
			{
				StartGame();
			}
			else
			{
				GameEvents.OnTouchDown += StartGame;
			}
		}

		void ShowText()
		{
			text.transform.DOScale(Vector3.zero, 0);
			text.transform.DOScale(Vector3.one, .3f).SetEase(Ease.OutBack);
			isEnabled = true;
			FocusOn();
		}
		
		void HideText()
		{
			text.transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack)
				.onComplete += () =>
				{
					text.gameObject.SetActive(false);
					isEnabled = false;
				};
		}
		
		/// <summary>
		/// Re-arms itself on each completion, so the pulse repeats every second or so until
		/// isEnabled is cleared.
		/// </summary>
		private void FocusOn()
		{
			if (isEnabled)
			{
				text.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), .3f, 10, 1)
					.SetEase(Ease.InOutBack)
					.SetDelay(1)
					.onComplete += FocusOn;
			}
		}
	}
}
