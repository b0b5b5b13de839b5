/*
 * Swings the hook's line by writing a sine-driven z component into its rotation each frame, with
 * amplitude and speed taken from the current stage's settings. The swing can be switched off,
 * which resets the rotation, and back on again.
 */
using TowerBloxx.Scripts.Controllers;
using UnityEngine;

namespace TowerBloxx.Scripts.Gameplay.Arm
{
	/// <summary>
	/// Responsible for creating swing effect on the line.
	/// </summary>
	public class Rope : MonoBehaviour
	{
		float angle;
		float speed;

		bool enabled;

		Quaternion rotation = Quaternion.identity;

		public bool IsEnabled => enabled;

		void Start()
		{
			GameEvents.OnStageChange += OnStageChange;

			OnStageChange(LevelController.Instance.GetCurrentStage());
			enabled = true;
		}

		void OnDestroy()
		{
			GameEvents.OnStageChange -= OnStageChange;
		}

		void Update()
		{
			if (enabled)
			{
				// For example, with angle 30 and speed 2, z swings between −0.3 and 0.3 with a
				// period of π seconds. The other components stay at their identity values.
				rotation.z = angle * 0.01f * Mathf.Sin(Time.time * speed);
				transform.rotation = rotation;
			}
		}

		void OnStageChange(Config.Stage stage)
		{
			// Reads the settings for CurrentStageId rather than the passed stage. SetStage updates
			// that id before raising the event, so the two match.
			Config.StageSettings settings = LevelController.Instance.GetSettingsForCurrentStage();

			speed = settings.HookSpeed;
			angle = settings.HookAngle;
		}

		public void EnableSwing()
		{
			enabled = true;
		}

		public void DisableSwing()
		{
			enabled = false;
			transform.rotation = Quaternion.identity;
		}
	}
}
