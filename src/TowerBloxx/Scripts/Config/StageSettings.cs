using System;

namespace TowerBloxx.Scripts.Config
{
	/// <summary>
	/// One stage's rules: its length, how exact a perfect fall is, the tower's cap, the hook's swing
	/// and circling, and the side arms.
	/// </summary>
	[Serializable]
	public class StageSettings
	{
		public int BlocksInStage;
		public float PerfectThreshold;
		public int MaxBlocksInTower;
		public float HookSpeed;
		public float HookAngle;
		public float HookMovementSpeed;
		public float HookMovementRadius;
		public int ArmsThreshold;
		public bool ArmsEnabled;
	}
}
