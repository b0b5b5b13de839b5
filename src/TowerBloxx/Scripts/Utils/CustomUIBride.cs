/*
 * On start, colors the custom score text and level text with the config's top bar color and the
 * play button with its resume button color. It also registers a developer action in the "Game"
 * group that toggles the score text, level text and the object tagged ProgressBar together.
 * OnDestroy removes that action again by its label.
 */
using CalsaLio.API;
using CalsaLio.GameplayUI.Config;
using TMPro;
using TowerBloxx.Scripts.Controllers;
using UnityEngine;
using UnityEngine.UI;

namespace TowerBloxx.Scripts.Utils
{
	public class CustomUIBride : MonoBehaviour
	{
		[SerializeField] private TextMeshProUGUI customScore;

		[SerializeField] private TextMeshProUGUI levelText;

		[SerializeField] private Image playButton;

		private GameObject progressBar;

		void Start()
		{

			var gameplayUIConfig = HApi.Utils.GetConfig<GameplayUIViewConfig>();
			
			customScore.color = gameplayUIConfig.GetColor(GameplayUIColorType.TopBar);
			levelText.color = gameplayUIConfig.GetColor(GameplayUIColorType.TopBar);
			playButton.color = gameplayUIConfig.GetColor(GameplayUIColorType.ResumeButton);
			
			HApi.Development.AddCustomDevAction("Enable/Disable Custom UI", () =>
			{
				// The toggle does nothing before the game starts. The new visibility is the
				// inverse of the score text's state, so all three elements switch in step.
				if (GameController.Instance.IsGameStarted)
				{
					var show = !customScore.gameObject.activeInHierarchy;
					
					customScore.gameObject.SetActive(show);
					levelText.gameObject.SetActive(show);

					// Looked up once and cached. FindGameObjectWithTag only finds active objects,
					// so the cached reference is what allows a hidden bar to be shown again.
					if (progressBar == null)
					{
						progressBar = GameObject.FindGameObjectWithTag("ProgressBar");
					}

					if (progressBar)
					{
						progressBar.SetActive(show);
					}
					
				}
			},"Game");

		}

		private void OnDestroy()
		{
			// Removal matches on the same label string used to add the action, so the two strings
			// must stay identical.
			HApi.Development.RemoveCustomDevAction("Enable/Disable Custom UI");
		}
	}
}
