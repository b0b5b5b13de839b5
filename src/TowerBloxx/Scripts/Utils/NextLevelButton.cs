/*
 * PlaySound plays the serialized tap clip through HApi.Gameplay.PlaySfx.
 */
using CalsaLio.API;
using UnityEngine;

namespace TowerBloxx.Scripts.Utils
{
	public class NextLevelButton : MonoBehaviour
	{
		[SerializeField] private AudioClip tapSound;

		public void PlaySound()
		{
			HApi.Gameplay.PlaySfx(tapSound);
		}
	}
}
