/*
 * Ends the game through GameController when a collider tagged Block or Roof enters this object's
 * 2D trigger.
 */
using TowerBloxx.Scripts.Controllers;
using UnityEngine;

namespace TowerBloxx.Scripts.Utils
{
	public class BlockDetector : MonoBehaviour
	{
		private void OnTriggerEnter2D(Collider2D other)
		{
			if (other.gameObject.CompareTag("Block") || other.gameObject.CompareTag("Roof"))
			{
				GameController.Instance.GameOver();
			}
		}
		
	}
}
