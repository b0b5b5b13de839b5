using CalsaLio.Config;
using CalsaLio.Score;
using JetBrains.Annotations;

namespace CalsaLio.API
{
	/// <summary>
	/// Configs and play statistics.
	/// </summary>
	[UsedImplicitly]
	public class UtilsApi
	{
		[Inject] private IConfigService configService;
		[Inject] private ScoreModel score;

		public T GetConfig<T>() where T : AbstractConfig, new()
		{
			return configService.GetConfig<T>();
		}

		public int GetGamesPlayedCount()
		{
			return score.GamesPlayed;
		}
	}
}
