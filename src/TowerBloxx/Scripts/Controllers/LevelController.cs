/*
 * Holds stage progress within a level and turns GameConfig data into per-stage block counts. Setup
 * loads the config and custom save, promotes level index 0 to 1 and enters stage 0. SetStage
 * either moves CurrentStageId and raises OnStageChange, or, when levels are enabled and the stage
 * count for the level is reached, marks the level completed, which Hook reads to spawn the roof.
 * Settings lookups clamp out-of-range ids to the last config entry. The final stage gains extra
 * blocks for levels past the StagesPerLevel table.
 */
using CalsaLio.API;
using CalsaLio.Utils;
using TowerBloxx.Scripts.Config;
using TowerBloxx.Scripts.Utils;
using TowerBloxx.Scripts.Views;
using UnityEngine;

namespace TowerBloxx.Scripts.Controllers
{
	/// <summary>
	/// Handles current level status, changing stages etc.
	/// </summary>
	public class LevelController : MonoBehaviour
	{
		public static LevelController Instance;

		public int CurrentStageId;
		public GameConfig Config;
		public Stage[] StageData;

		bool isLevelCompleted;
		bool isLastStage;

		void Awake()
		{
			Instance = this;
		}

		void Start()
		{
			Setup();
		}

		public void Setup()
		{
			Config = HApi.Utils.GetConfig<GameConfig>();
			CustomSave save = HApi.Gameplay.GetCustomSave<CustomSave>();

			// The save is written back whether or not the index was changed.
			if (save.CurrentLevelIndex == 0)
			{
				save.CurrentLevelIndex++;
			}

			HApi.Gameplay.SetCustomSave(save);

			SetStage(0);
			isLevelCompleted = false;
			isLastStage = false;

			GameController.Instance.IsGameWon = false;
		}

		public void SetStage(int index)
		{
			if (index.IsInRange(0, StageData.Length - 1))
			{
				CustomSave save = HApi.Gameplay.GetCustomSave<CustomSave>();

				// For example, if the level has 3 stages, stages 0 to 2 play. Requesting 3 marks
				// the level completed without changing CurrentStageId or raising OnStageChange.
				if (Config.IsLevelsEnabled && GetStagesForLevel(save.CurrentLevelIndex) == index)
				{
					isLevelCompleted = true;
				}
				else
				{
					CurrentStageId = index;
					GameEvents.OnStageChange?.Invoke(StageData[CurrentStageId]);
				}
			}
			else if (Config.IsLevelsEnabled)
			{
				isLevelCompleted = true;
			}
			else
			{
				// With levels disabled, an out-of-range index retries with the last stage, so
				// endless play stays on the final stage and raises OnStageChange again.
				SetStage(StageData.Length - 1);
			}
		}

		public void SetNextStage()
		{
			SetStage(CurrentStageId + 1);
		}

		public Stage GetCurrentStage()
		{
			return StageData[CurrentStageId];
		}

		/// <summary>
		/// Subtracts each stage's block count from the score until the score goes negative. For
		/// example, with counts 5, 5, 5 and a score of 7: 7−5 = 2, then 2−5 = −3, which gives stage
		/// 1. A score that covers every stage falls back to the last StageData entry.
		/// </summary>
		public Stage GetStageForScore(int score)
		{
			for (int i = 0; i < Config.Stages.Length; i++)
			{
				score -= GetBlocksNumberForStage(i);

				if (score < 0)
				{
					return StageData[i];
				}
			}

			return StageData[StageData.Length - 1];
		}

		public StageSettings GetSettingsForStage(int stageId)
		{
			if (stageId.IsInRange(0, Config.Stages.Length - 1))
			{
				return Config.Stages[stageId];
			}

			return Config.Stages[Config.Stages.Length - 1];
		}

		public StageSettings GetSettingsForCurrentStage()
		{
			return GetSettingsForStage(CurrentStageId);
		}

		/// <summary>
		/// Level ids past the end of the table reuse its last entry.
		/// </summary>
		public int GetStagesForLevel(int levelId)
		{
			if (levelId >= Config.StagesPerLevel.Length)
			{
				return Config.StagesPerLevel[Config.StagesPerLevel.Length - 1];
			}

			return Config.StagesPerLevel[levelId];
		}

		public bool IsLevelCompleted()
		{
			return isLevelCompleted;
		}

		public void SetNextLevel()
		{
			// Does nothing after a loss, so a lost level cannot also advance.
			if (GameController.Instance.IsGameOver)
			{
				return;
			}

			// The level is ended and its summary shown before the saved index is incremented and
			// reported to HApi.
			HApi.Gameplay.EndLevel();
			HSingleton<ViewController>.Instance.ShowLevelSummary(true);
			CustomSave save = HApi.Gameplay.GetCustomSave<CustomSave>();
			save.CurrentLevelIndex++;
			HApi.Gameplay.SetCurrentLevel(save.CurrentLevelIndex);
			HApi.Gameplay.SetCustomSave(save);
		}

		public int GetBlocksNumberForStage(int index)
		{
			StageSettings settings = GetSettingsForStage(index);
			int n = settings.BlocksInStage;

			// The last stage, and any id beyond it, gets the extra blocks for the saved current
			// level.
			if (index >= StageData.Length - 1)
			{
				CustomSave save = HApi.Gameplay.GetCustomSave<CustomSave>();

				n += GetAdditionalBlocksNumberInLevel(save.CurrentLevelIndex);
			}

			return n;
		}

		public int GetBlocksNumberForCurrentStage()
		{
			StageSettings settings = GetSettingsForCurrentStage();
			int n = settings.BlocksInStage;

			// This is the same count as GetBlocksNumberForStage(CurrentStageId), with an added
			// debug log.
			if (CurrentStageId >= StageData.Length - 1)
			{
				CustomSave save = HApi.Gameplay.GetCustomSave<CustomSave>();

				n += GetAdditionalBlocksNumberInLevel(save.CurrentLevelIndex);
			}

			Debug.Log("Blocks number in current stage: " + n);
			return n;
		}

		/// <summary>
		/// Adds up the counts of the first GetStagesForLevel(index) stages. The last stage's extra
		/// blocks come from the saved current level, not from index.
		/// </summary>
		public int GetBlocksNumberForLevel(int index)
		{
			int stages = GetStagesForLevel(index);
			int n = 0;

			for (int i = 0; i < stages; i++)
			{
				n += GetBlocksNumberForStage(i);
			}

			return n;
		}

		public int GetBlocksNumberForCurrentLevel()
		{
			CustomSave save = HApi.Gameplay.GetCustomSave<CustomSave>();

			return GetBlocksNumberForLevel(save.CurrentLevelIndex);
		}

		private int GetAdditionalBlocksNumberInLevel(int index)
		{
			// For example, with a table length of 4 and a modifier of 2, level 6 gives (6−4)×2 = 4
			// extra blocks. Level 3 gives −2, which is clamped to 0.
			int value = index - Config.StagesPerLevel.Length;
			value *= Config.InfiniteStageModifier;

			if (value < 0) value = 0;

			Debug.Log("Additional blocks in level " + index + " : " + value);
			return value;
		}
	}
}
