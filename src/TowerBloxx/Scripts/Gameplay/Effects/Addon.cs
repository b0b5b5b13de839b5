/*
 * Pops in a perfect-fall addon by saving its authored scale, shrinking it to zero and tweening
 * back after 0.2 s.
 */
using DG.Tweening;
using UnityEngine;

namespace TowerBloxx.Scripts.Gameplay.Effects
{
	/// <summary>
	/// Playes addon effect on perfect fall.
	/// </summary>
	public class Addon : MonoBehaviour
	{
		Vector3 originalScale;
		[SerializeField]
		float showDuration = 0.2f;

		void Start()
		{
			originalScale = transform.localScale;
			transform.localScale = Vector3.zero;

			transform.DOScale(originalScale, showDuration).SetDelay(0.2f);
		}
	}
}
