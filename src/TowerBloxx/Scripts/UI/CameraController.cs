using DG.Tweening;
using TowerBloxx.Scripts.Controllers;
using TowerBloxx.Scripts.Gameplay;
using UnityEngine;

namespace TowerBloxx.Scripts.UI
{
	/// <summary>
	/// Keeps the camera on the tower: it rises by each landed block's height and shakes on a heavy
	/// fall.
	/// </summary>
	public class CameraController : MonoBehaviour
	{
		/// <summary>
		/// Called by World once the tower exists, since the tower clears the block events on Awake.
		/// </summary>
		public void Setup()
		{
			GameEvents.OnBlockFall += OnBlockFall;
		}

		void OnDestroy()
		{
			GameEvents.OnBlockFall -= OnBlockFall;
		}

		void OnBlockFall(Block block)
		{
			if (block.CameraShakeOnFall)
			{
				transform.DOShakePosition(0.3f, 1, 10, 90);
			}

			if (!block.DisableCameraUpdate)
			{
				float height = block.GetComponent<BoxCollider2D>().size.y;

				transform.DOMoveY(transform.position.y + height, 1).SetEase(Ease.OutBack);
			}
		}
	}
}
