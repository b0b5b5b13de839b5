/*
 * Moves the arm carrying the hook vertically with DOTween tweens. It drops into view at start,
 * rises by each landed block's height so it stays above the tower, and can hide above the camera
 * or show again. Start also runs Hook.Setup, and OnBlockFall drives UpdatePosition.
 */
using DG.Tweening;
using TowerBloxx.Scripts.Controllers;
using UnityEngine;

namespace TowerBloxx.Scripts.Gameplay.Arm
{
	/// <summary>
	/// Responsible for positioning the arm with the hook.
	/// </summary>
	public class Arm : MonoBehaviour
	{
		[SerializeField]
		Rope rope;

		float startY = 20;
		float targetY = 11f;

		void Start()
		{
			// The scene position replaces the initializer value, so Hide returns the arm relative
			// to where it was placed.
			startY = transform.position.y;

			transform.DOMoveY(targetY, 0.8f).SetEase(Ease.OutBack).SetDelay(0.5f);

			GetComponentInChildren<Hook>().Setup();
			GameEvents.OnBlockFall += UpdatePosition;
		}

		void OnDestroy()
		{
			GameEvents.OnBlockFall -= UpdatePosition;
		}

		public void Show()
		{
			GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");

			transform.DOMoveY(mainCamera.transform.position.y + targetY, 0.8f).SetEase(Ease.OutBack).SetDelay(0.5f);
		}

		public void Hide()
		{
			GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");

			// Targets 2 units above the starting offset relative to the camera.
			transform.DOMoveY(mainCamera.transform.position.y + startY + 2, 0.8f).SetEase(Ease.InBack);
		}

		void UpdatePosition(Block block)
		{
			if (block.DisableCameraUpdate)
			{
				return;
			}

			// Rises by the landed block's collider height. The move is eased over 1 s while the
			// rope swings and is instant when the swing is switched off.
			float height = block.GetComponent<BoxCollider2D>().size.y;

			if (rope.IsEnabled)
			{
				transform.DOLocalMoveY(transform.position.y + height, 1).SetEase(Ease.OutBack);
			}
			else
			{
				transform.DOLocalMoveY(transform.position.y + height, 0);
			}
		}
	}
}
