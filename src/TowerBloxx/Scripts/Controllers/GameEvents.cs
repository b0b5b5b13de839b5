/*
 * Static delegate hub through which controllers and gameplay objects notify each other. Scripts
 * subscribe with += and unsubscribe in OnDestroy, and invokers use ?. so an event with no
 * subscribers is skipped.
 */
using TowerBloxx.Scripts.Config;
using TowerBloxx.Scripts.Gameplay;
using UnityEngine.Events;

namespace TowerBloxx.Scripts.Controllers
{
	/// <summary>
	/// Contains all the events which could be triggered.
	/// </summary>
	public static class GameEvents
	{
		public static UnityAction OnTouchDown;
		public static UnityAction OnGameContinue;
		public static UnityAction<Block> OnBlockRelease;
		public static UnityAction<Stage> OnStageChange;
		public static UnityAction<Block> OnBlockFall;
		public static UnityAction OnRoofGenerated;
		public static UnityAction OnGameOver;

		/// <summary>
		/// Nulls every event it assigns, so later invocations do nothing until scripts subscribe
		/// again.
		/// </summary>
		public static void Reset()
		{
			OnTouchDown = null;
			OnGameContinue = null;
			OnStageChange = null;
			OnBlockFall = null;
			OnRoofGenerated = null;
			OnGameOver = null;
		}
	}
}
