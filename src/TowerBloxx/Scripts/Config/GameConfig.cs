using CalsaLio.Config;

namespace TowerBloxx.Scripts.Config
{
	/// <summary>
	/// The game's settings, served by the SDK's config service: levels mode, each stage's settings
	/// and how many stages make each level.
	/// </summary>
	public class GameConfig : AbstractConfig
	{
		public bool IsLevelsEnabled;

		public StageSettings[] Stages =
		{
			new StageSettings
			{
				BlocksInStage = 3, PerfectThreshold = 0.25f, MaxBlocksInTower = 5, HookSpeed = 2f, HookAngle = 15f,
				HookMovementSpeed = 1f, HookMovementRadius = 0.6f, ArmsThreshold = 2, ArmsEnabled = true
			},
			new StageSettings
			{
				BlocksInStage = 4, PerfectThreshold = 0.2f, MaxBlocksInTower = 6, HookSpeed = 2.5f, HookAngle = 18f,
				HookMovementSpeed = 1.3f, HookMovementRadius = 0.8f, ArmsThreshold = 3, ArmsEnabled = true
			},
			new StageSettings
			{
				BlocksInStage = 5, PerfectThreshold = 0.15f, MaxBlocksInTower = 7, HookSpeed = 3f, HookAngle = 20f,
				HookMovementSpeed = 1.6f, HookMovementRadius = 1f, ArmsThreshold = 3, ArmsEnabled = false
			}
		};

		/// <summary>
		/// Indexed by level; index 0 is never used.
		/// </summary>
		public int[] StagesPerLevel = { 1, 1, 2, 3 };

		public int InfiniteStageModifier = 2;

		public float TimeToCompleteLevel = 1f;
	}
}
