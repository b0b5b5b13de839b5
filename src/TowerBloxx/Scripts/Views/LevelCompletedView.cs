/*
 * Level summary panel. SetEnabled clears all texts, hides the next-level button, and scales the
 * panel in or out. When that scale tween completes, AnimateText types the texts in a staggered
 * order. With step 0.2, the header starts at 0 s, the block count at 0.2 s, the perfect count at
 * 0.4 s and the button at 0.5 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace TowerBloxx.Scripts.Views
{
	public class LevelCompletedView : MonoBehaviour
	{
		[SerializeField] private Text headerText;
		[SerializeField] private Text totalBlocksHeaderText;
		[SerializeField] private Text perfectBlocksHeaderText;
		[SerializeField] private Text totalBlocksText;
		[SerializeField] private Text perfectBlocksText;
		[SerializeField] private GameObject nextLevelButton;
		[SerializeField] private GameObject fireworks;

		private int requiredBlocks;
		
		[SerializeField]
		private float step = .2f;
		
		public void SetEnabled(bool enable)
		{
			headerText.text = string.Empty;
			totalBlocksHeaderText.text = string.Empty;
			perfectBlocksHeaderText.text = string.Empty;
			totalBlocksText.text = string.Empty;
			perfectBlocksText.text = string.Empty;
			
			nextLevelButton.transform.DOScale(Vector3.zero, 0);
			
			// The start scale is the opposite of the target, so enabling grows the panel from
			// zero.
			transform.DOScale(enable ? Vector3.zero : Vector3.one, 0);
			
			gameObject.SetActive(enable);
			
			transform.DOScale(enable ? Vector3.one : Vector3.zero, 0.2f)
				.OnComplete(AnimateText);
			
			// Captured now, so later changes to the level score do not alter the count shown.
			requiredBlocks = Utils.Score.Instance.CurrentLevelScore;

			fireworks.SetActive(enable);
		}

		void AnimateText()
		{
			headerText.DOText("Level Completed !", step, false);
			
			totalBlocksHeaderText.DOText("Blocks In Level", step, false).SetDelay(step);
			
			// Numerals scramble mode shows random digits while the number is revealed.
			totalBlocksText.DOText(requiredBlocks.ToString(), step, false, ScrambleMode.Numerals).SetDelay(step);
			
			perfectBlocksHeaderText.DOText("Perfect Blocks", step, false).SetDelay(step * 2);
			
			perfectBlocksText.DOText(Utils.Score.Instance.PerfectBlocks.ToString(), step, false, ScrambleMode.Numerals).SetDelay(step * 2);

			nextLevelButton.transform.DOScale(Vector3.one, 0.1f).SetDelay(step * 2.5f);
		}
	}
}
