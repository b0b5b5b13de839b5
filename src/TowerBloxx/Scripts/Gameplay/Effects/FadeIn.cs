/*
 * Scales its object from zero to unit scale over the set duration.
 */
using DG.Tweening;
using UnityEngine;

namespace TowerBloxx.Scripts.Gameplay.Effects
{
	public class FadeIn : MonoBehaviour
	{
		[SerializeField]
		float duration = 0.3f;

		void Start()
		{
			transform.localScale = Vector3.zero;
			transform.DOScale(Vector3.one, duration);
		}
	}
}
