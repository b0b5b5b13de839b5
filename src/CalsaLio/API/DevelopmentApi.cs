using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.API
{
	/// <summary>
	/// The developer menu: the game's own actions, and the chromakey switch for recording.
	/// </summary>
	[UsedImplicitly]
	public class DevelopmentApi
	{
		private readonly Dictionary<string, Action> actions = new Dictionary<string, Action>();
		private bool isChromakeyEnabled;

		public event Action<Color, bool> OnChromakeyStateSwitched;

		public void AddCustomDevAction(string name, Action action, string category)
		{
			actions[name] = action;
		}

		public void RemoveCustomDevAction(string name)
		{
			actions.Remove(name);
		}

		/// <summary>
		/// The menu's button for an action; false when no action has that name.
		/// </summary>
		public bool RunCustomDevAction(string name)
		{
			if (!actions.TryGetValue(name, out Action action))
				return false;
			action();
			return true;
		}

		public bool IsChromakeyEnabled()
		{
			return isChromakeyEnabled;
		}

		/// <summary>
		/// The menu's chromakey switch: a green backdrop for recording.
		/// </summary>
		public void SwitchChromakey(bool enabled)
		{
			isChromakeyEnabled = enabled;
			OnChromakeyStateSwitched?.Invoke(Color.green, enabled);
		}
	}
}
