namespace CalsaLio.Score
{
	/// <summary>
	/// The score of the current run.
	/// </summary>
	public interface IScoreModel
	{
		int CurrentScore { get; }
	}
}
