/*
 * Checks game rules against the loaded scene: how setting a stage clamps or completes a level, how
 * scores and the saved level index map to stages and block counts, how the deck draws, how score
 * heights add up, and when GameOver is ignored.
 */
using System.Linq;
using CalsaLio.API;
using TowerBloxx.Scripts.Config;
using TowerBloxx.Scripts.Controllers;
using TowerBloxx.Scripts.Gameplay;
using TowerBloxx.Scripts.Utils;
using Xunit;

namespace Tests
{
	public class RulesTests : Play
	{
		static LevelController Levels => LevelController.Instance;

		[Fact]
		public void AStagePastTheEndStaysOnTheLastWithoutLevelsAndCompletesTheLevelWithThem()
		{
			Load();
			// Without levels, stage 10 is past the end and stays on stage id 2, the last stage.
			Levels.SetStage(10);
			Assert.Equal(2, Levels.CurrentStageId);
			Assert.False(Levels.IsLevelCompleted());
			HApi.Utils.GetConfig<GameConfig>().IsLevelsEnabled = true;
			Levels.SetStage(10);
			Assert.True(Levels.IsLevelCompleted());
		}

		[Fact]
		public void StageAndBlockCountsFollowTheScoreAndTheLevel()
		{
			Load();
			// Maps each score to the index of its stage in StageData: score 3 gives index 1, and
			// score 100 stays on the last index, 2.
			Assert.Equal(new[] { 0, 1, 1, 2, 2 }, new[] { 2, 3, 6, 7, 100 }.Select(score => System.Array.IndexOf(Levels.StageData, Levels.GetStageForScore(score))));
			Assert.Equal(5, Levels.GetBlocksNumberForStage(2));
			// With a saved level index of 6, stage 2 needs 9 blocks instead of the default 5.
			HApi.Gameplay.SetCustomSave(new CustomSave { CurrentLevelIndex = 6 });
			Assert.Equal(4, Levels.GetBlocksNumberForStage(1));
			Assert.Equal(9, Levels.GetBlocksNumberForStage(2));
			Assert.Equal(16, Levels.GetBlocksNumberForCurrentLevel());
		}

		[Fact]
		public void TheDeckGivesEveryValueOnceBeforeReshuffling()
		{
			var deck = new Random();
			// Four values start at 10 in steps of 5, so each run of four draws must be an ordering
			// of 10, 15, 20 and 25.
			deck.Initialize(4, 10, 5);
			var draws = Enumerable.Range(0, 8).Select(_ => deck.Get()).ToArray();
			Assert.Equal(new[] { 10, 15, 20, 25 }, draws.Take(4).OrderBy(v => v));
			Assert.Equal(new[] { 10, 15, 20, 25 }, draws.Skip(4).OrderBy(v => v));
			var empty = new Random();
			empty.Initialize(0);
			Assert.Equal(0, empty.Get());
			Assert.Equal(-1, empty.Size());
		}

		[Fact]
		public void AScoreLineHeightAddsEachStagesBlockHeights()
		{
			Load();
			Assert.Equal(new[] { 0f, 2f, 3f, 5f, 12f }, new[] { 0, 2, 3, 5, 12 }.Select(score => Score.Instance.GetPositionForScore(score, 0)));
			Tower tower = UnityEngine.GameObject.FindGameObjectWithTag("BaseBlock").GetComponent<Tower>();
			Assert.Equal(tower.transform.position.y + 3f, tower.GetPositionForScore(3));
		}

		[Fact]
		public void GameOverIsIgnoredBeforeTheStartAfterALossAWinAndWhileAContinueWaits()
		{
			Load(true);
			Game.GameOver();
			Assert.False(Game.IsGameOver);
			Run("tap");
			Game.IsGameWon = true;
			Game.GameOver();
			Assert.False(Game.IsGameOver);
			Game.IsGameWon = false;
			Game.GameOver();
			// The repeated call must not count a second game, so the played count stays at 1.
			Game.GameOver();
			Assert.Equal(1, HApi.Utils.GetGamesPlayedCount());
			Run("click ContinueButton");
			Game.GameOver();
			Assert.False(Game.IsGameOver);
			Run("tap");
			Game.GameOver();
			Assert.True(Game.IsGameOver);
			Assert.Equal(2, HApi.Utils.GetGamesPlayedCount());
		}
	}
}
