/*
 * Each frame, advances an angle by the current stage's hook speed and moves the object onto a
 * circle of that stage's hook radius around its parent's origin.
 */
using DG.Tweening;
using TowerBloxx.Scripts.Controllers;
using UnityEngine;

namespace TowerBloxx.Scripts.Utils
{
	public class CircleMovement : MonoBehaviour
	{
		private float angle;
		
		void Update()
		{
			var settings = LevelController.Instance.GetSettingsForCurrentStage();
			
			angle += settings.HookMovementSpeed * Time.deltaTime;
			
			// Sin drives X and Cos drives Y, so angle 0 sits at (0, radius) and a positive speed
			// moves clockwise.
			Vector2 movement = new Vector3(Mathf.Sin(angle), Mathf.Cos(angle)) * settings.HookMovementRadius;

			transform.DOLocalMove(movement, 0);
		}
	}
}
