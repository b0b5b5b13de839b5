using CalsaLio.Utils.PlayerPrefs;
using JetBrains.Annotations;

namespace CalsaLio.Score
{
	/// <summary>
	/// The run's score, and the best score and games played, kept in PlayerPrefs.
	/// </summary>
	[UsedImplicitly]
	public class ScoreModel : IScoreModel
	{
		public int CurrentScore { get; set; }
		public readonly IntPP BestScore = new IntPP("CalsaLio.Score.BestScore", 0);
		public readonly IntPP GamesPlayed = new IntPP("CalsaLio.Score.GamesPlayed", 0);
	}
}
