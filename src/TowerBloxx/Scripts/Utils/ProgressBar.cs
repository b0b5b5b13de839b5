/*
 * Level progress slider. Awake hides it at scale zero, and Start either pops it in and subscribes
 * to block falls when levels are enabled, or deactivates it. Each fall tweens the slider to the
 * level score divided by the blocks needed for the current level. When that ratio reaches about 1,
 * the bar shrinks and deactivates.
 */
using DG.Tweening;
using TowerBloxx.Scripts.Controllers;
using TowerBloxx.Scripts.Gameplay;
using UnityEngine;
using UnityEngine.UI;

namespace TowerBloxx.Scripts.Utils
{
	public class ProgressBar : MonoBehaviour
	{

		/// <summary>
		/// Kept as a float so the ratio in UpdateProgress is not integer division.
		/// </summary>
		private float blocksToNextLevel;

		private Slider slider;

		void Awake()
		{
			transform.DOScale(Vector3.zero, 0);
		}

		void Start()
		{
			if (LevelController.Instance.Config.IsLevelsEnabled)
			{
				transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.InSine);
				blocksToNextLevel = LevelController.Instance.GetBlocksNumberForCurrentLevel();
				slider = GetComponent<Slider>();
				GameEvents.OnBlockFall += UpdateProgress;
			}
			else
			{
				gameObject.SetActive(false);
			}
		}

		private void OnDestroy()
		{
			// Removing a handler that was never added does nothing, so this also holds when levels
			// are disabled.
			GameEvents.OnBlockFall -= UpdateProgress;
		}

		private void UpdateProgress(Block block)
		{
			// Example: 3 blocks scored out of 10 needed gives 0.3.
			float percent = Score.Instance.CurrentLevelScore / blocksToNextLevel;
			slider.DOValue(percent, 0.8f).SetEase(Ease.OutExpo);

			// Approximate equality, so a ratio above 1 does not trigger the hide.
			if (Mathf.Approximately(percent, 1))
			{
				transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.OutSine)
					.onComplete += () =>
				{
					gameObject.SetActive(false);
				};
			}

		}
	}
}
