namespace CalsaLio.Config
{
	/// <summary>
	/// Gives the one instance of each config type.
	/// </summary>
	public interface IConfigService
	{
		T GetConfig<T>() where T : AbstractConfig, new();
	}
}
