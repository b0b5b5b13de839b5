using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace CalsaLio.Config
{
	/// <summary>
	/// Serves one instance of each config type, made from its defaults on first use.
	/// </summary>
	[UsedImplicitly]
	public class ConfigService : IConfigService
	{
		private readonly Dictionary<Type, AbstractConfig> configs = new Dictionary<Type, AbstractConfig>();

		public T GetConfig<T>() where T : AbstractConfig, new()
		{
			if (!configs.TryGetValue(typeof(T), out AbstractConfig config))
			{
				config = new T();
				configs[typeof(T)] = config;
			}

			return (T)config;
		}
	}
}
