/*
 * Plays the perfect text: it snaps to its local origin, bounces up 4 units with an elastic ease,
 * then shrinks to zero. Update destroys the object once its scale reaches exactly zero.
 */
using DG.Tweening;
using UnityEngine;

namespace TowerBloxx.Scripts.Gameplay.Effects
{
	/// <summary>
	/// Plays 'Perfect' animation on perfect fall.
	/// </summary>
	public class PerfectText : MonoBehaviour
	{
		private Sequence sequence;

		void Start()
		{
			sequence = DOTween.Sequence();

			sequence.Append(transform.DOLocalMove(Vector3.zero, 0))
			        .Join(transform.DOLocalMoveY(4f, 0.6f).SetEase(Ease.OutElastic))
			        .Append(transform.DOScale(Vector3.zero, 0.1f));
		}

		void Update()
		{
			if (transform.localScale == Vector3.zero)
			{
				Destroy(gameObject);
			}
		}
	}
}
