/*
 * Pop-up text animation that scales up while rising to local Y 1.5, then shrinks to zero. The
 * sequence has auto-kill off so Update can poll IsComplete, then kill the sequence and destroy the
 * object.
 */
using DG.Tweening;
using UnityEngine;

namespace TowerBloxx.Scripts.Utils
{
	public class TextAnimator : MonoBehaviour
	{
		private Sequence sequence;

		private void Awake()
		{
			// Without SetAutoKill(false), DOTween could kill the finished sequence before Update
			// checks it.
			sequence = DOTween.Sequence().SetAutoKill(false);
		}

		public void Play()
		{
			sequence
				.Append(transform.DOScale(Vector3.one, 0.2f))
				.Join(transform.DOLocalMoveY(1.5f,0.6f))
				.Append(transform.DOScale(Vector3.zero, 0.1f));
			
			sequence.Play();
		}

		private void Update()
		{
			if (sequence.IsComplete())
			{
				sequence.Kill();
				Destroy(gameObject);
			}
		}
	}
}
