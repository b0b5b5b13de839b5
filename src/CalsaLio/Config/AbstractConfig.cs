using System;

namespace CalsaLio.Config
{
	/// <summary>
	/// Base of the configs the config service gives; raises OnChanged when a config is updated.
	/// </summary>
	public abstract class AbstractConfig
	{
		public event Action<AbstractConfig> OnChanged;

		public void NotifyChanged()
		{
			OnChanged?.Invoke(this);
		}
	}
}
