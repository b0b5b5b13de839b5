/*
 * Tracks the run score and the per-level score, pushes the run score to HApi and to the tagged
 * CustomScore text, and adds it to the saved total. It also places the best-score and
 * average-score marker lines at the tower height for those scores. Heights come from summing stage
 * block counts times each stage prefab's collider height. Start must find the score text before
 * Add is used.
 */
using DG.Tweening;
using CalsaLio.API;
using TMPro;
using TowerBloxx.Scripts.Controllers;
using TowerBloxx.Scripts.Gameplay;
using UnityEngine;

namespace TowerBloxx.Scripts.Utils
{
	public class Score : MonoBehaviour
	{

		public static Score Instance;

		/// <summary>
		/// Reset to 0 by Setup and shown by LevelCompletedView.
		/// </summary>
		public int PerfectBlocks { get; set; }
		
		[SerializeField]
		private Transform highscore;

		[SerializeField]
		private Transform average;

		private TextMeshProUGUI customScoreText;

		/// <summary>
		/// World Y from which score-line heights are measured.
		/// </summary>
		private float startPosition;
		
		private int currentScore;
		
		/// <summary>
		/// Counts blocks since the last Reset, while currentScore runs until ResetCurrentScore.
		/// </summary>
		private int levelScore;
		
		private int bestScore;

		private int averageScore;
		
		private int totalGames;

		public int CurrentScore => currentScore;
		
		public int CurrentLevelScore => levelScore;

		void Awake()
		{
			Instance = this;
			currentScore = 0;
		}

		void Start()
		{
			// Add writes to this text, so an object tagged CustomScore must exist when this
			// starts.
			customScoreText = GameObject.FindGameObjectWithTag("CustomScore").GetComponent<TextMeshProUGUI>();
		}

		public void Setup(float position)
		{
			PerfectBlocks = 0;
			startPosition = position;
			ShowScoreLines();
		}
		
		public void Reset()
		{
			levelScore = 0;
		}

		public void ResetCurrentScore()
		{
			currentScore = 0;
		}
		
		public void Add(int value = 1)
		{
			// Points only count while a game is running and not over.
			if (GameController.Instance.IsGameStarted && !GameController.Instance.IsGameOver)
			{
				levelScore += value;
				currentScore += value;
				HApi.Gameplay.SetCurrentScore(currentScore);
				customScoreText.text = currentScore.ToString();
			}
		}

		public void UpdateSave()
		{
			// Read-modify-write of the custom save: the run score is added to the stored total.
			CustomSave save = HApi.Gameplay.GetCustomSave<CustomSave>();
			save.TotalScore += currentScore;
			HApi.Gameplay.SetCustomSave(save);
		}

		public void SetAverage()
		{
			if (average)
			{
				totalGames = HApi.Utils.GetGamesPlayedCount();

				if (totalGames > 0)
				{
					// Integer division truncates, so a total of 25 over 4 games gives 6.
					averageScore = HApi.Gameplay.GetCustomSave<CustomSave>().TotalScore / totalGames;

					// The line moves only when the average is positive and below the best score;
					// otherwise it stays where it was.
					if (averageScore > 0 && bestScore > averageScore)
					{
						average.transform.DOMoveY(GetPositionForScore(averageScore, startPosition), 0);
					}
				}
			}
		}

		/// <summary>
		/// Walks the stages in order, adding each full stage's block count times its collider
		/// height, and only the leftover blocks for the stage the score ends in. Example: two
		/// stages of 5 blocks with heights 1 and 2 and a score of 7 give 5 from stage 0, then 2
		/// blocks × 2 = 4 from stage 1, so the result is start + 9. A score beyond all stages sums
		/// all of them.
		/// </summary>
		public float GetPositionForScore(int score, float startPosition)
		{
			float position = startPosition;

			int totalBlocks = 0;
            
			for (int i = 0; i < LevelController.Instance.StageData.Length; ++i)
			{
				int blocksInStage = LevelController.Instance.GetSettingsForStage(i).BlocksInStage;
                
				totalBlocks += blocksInStage;

				if (totalBlocks > score)
				{
					totalBlocks -= blocksInStage;
					
					int difference = Mathf.Abs(score - totalBlocks);

					var stage = LevelController.Instance.StageData[i];
			
					position += difference * stage.BlockPrefab.GetComponent<BoxCollider2D>().size.y;
                    
					break;
				}
				else if (totalBlocks <= score)
				{
					var stage = LevelController.Instance.StageData[i];
							
					position += blocksInStage * stage.BlockPrefab.GetComponent<BoxCollider2D>().size.y;
				}
			}
			
			return position;
		}

		public void ShowScoreLines()
		{
			
			startPosition = -4.15f;
			
			float bestScoreStartPosition = -10;
			
			if (LevelController.Instance.Config.IsLevelsEnabled)
			{
				int blocksToNextLevel = LevelController.Instance.GetBlocksNumberForCurrentLevel();
				
				bestScore = HApi.Gameplay.GetBestScore();
				
				// In level mode, the best line shows only when best exceeds the current score by
				// fewer blocks than the level needs. For example, best 12, current 5 and 10 needed
				// give a gap of 7, placed 7 blocks up; otherwise it stays at -10.
				if (bestScore > 0 && bestScore > currentScore)
				{
					int diff = bestScore - currentScore;

					if (diff < blocksToNextLevel)
					{
						bestScoreStartPosition = GetPositionForScore(diff, startPosition);
					}
				}
			}
			else
			{
				// Without levels, the line marks the absolute best score, and the average line is
				// refreshed too.
				startPosition = -4.15f;
				bestScore = HApi.Gameplay.GetBestScore();
				bestScoreStartPosition = GetPositionForScore(bestScore, startPosition);
				SetAverage();
			}

			highscore.transform.DOMoveY(bestScoreStartPosition, 0);
		}

		public void ResetScoreLines()
		{
			// Null checks let either marker be left unassigned.
			if (highscore)
			{
				highscore.transform.DOMoveY(-10, 0);
			}
			
			if (average)
			{
				average.transform.DOMoveY(-10, 0);
			}
		}

	}
}
