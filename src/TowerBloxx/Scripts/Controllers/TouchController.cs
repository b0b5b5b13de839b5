/*
 * Receives pointer-down events on its object, ends the grace period that follows a continue, and
 * raises OnTouchDown for the hook.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace TowerBloxx.Scripts.Controllers
{
	/// <summary>
	/// Handle all touches
	/// </summary>
	public class TouchController : MonoBehaviour, IPointerDownHandler
	{
		public void OnPointerDown(PointerEventData eventData)
		{
			if (GameController.Instance.IsGameContinued)
			{
				GameController.Instance.IsGameContinued = false;
			}

			GameEvents.OnTouchDown?.Invoke();
		}
	}
}
