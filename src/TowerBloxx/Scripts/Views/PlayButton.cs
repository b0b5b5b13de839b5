/*
 * Show activates the button, pops it in and starts a pulse loop. FocusOn punches the scale after a
 * 1 s delay and calls itself again on completion while isEnabled is set. Hide shrinks and
 * deactivates the button and clears isEnabled, so the loop stops at its next check. PlaySound
 * plays the tap clip.
 */
using DG.Tweening;
using CalsaLio.API;
using UnityEngine;

namespace TowerBloxx.Scripts.Views
{
	public class PlayButton : MonoBehaviour
	{
		[SerializeField] private AudioClip tapSound;
		
		/// <summary>
		/// Gates the FocusOn loop; Hide clears it only after the shrink tween finishes.
		/// </summary>
		private bool isEnabled;
		
		public void Show()
		{
			gameObject.SetActive(true);
			transform.DOScale(Vector3.zero, 0);
			transform.DOScale(Vector3.one, .3f).SetEase(Ease.OutBack);
			isEnabled = true;
			FocusOn();
		}
		
		public void Hide()
		{
			transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.InBack)
			.onComplete += () =>
			{
				gameObject.SetActive(false);
				isEnabled = false;
			};
		}

		private void FocusOn()
		{
			if (isEnabled)
			{
				transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), .3f, 10, 1)
					.SetEase(Ease.InOutBack)
					.SetDelay(1)
					.onComplete += FocusOn;
			}
		}

		public void PlaySound()
		{
			HApi.Gameplay.PlaySfx(tapSound);
		}

	}
}
