using System;
using UnityEngine;

namespace CalsaLio.Utils
{
	/// <summary>
	/// Raises OnPause when the app goes to the background (true) or comes back (false).
	/// </summary>
	public class PauseManager : MonoBehaviour
	{
		public static event Action<bool> OnPause;

		private void OnApplicationPause(bool pause)
		{
			OnPause?.Invoke(pause);
		}
	}
}
