/*
 * Serializable save record holding the current level index, an additional stage count and an
 * accumulated total score. Each property reads and writes its serialized backing field directly.
 * Score.UpdateSave adds each game's score into TotalScore.
 */
using System;
using UnityEngine;

namespace TowerBloxx.Scripts.Utils
{

	[Serializable]
	public class CustomSave
	{
		[SerializeField]
		private int currentLevelIndex;

		public int CurrentLevelIndex
		{
			get => currentLevelIndex;
			set => currentLevelIndex = value;
		}
		
		[SerializeField]
		private int additionalStages;

		public int AdditionalStages
		{
			get => additionalStages;
			set => additionalStages = value;
		}

		[SerializeField] private int totalScore;

		public int TotalScore
		{
			get => totalScore;
			set => totalScore = value;
		}

	}
}
