/*
 * Ends the game when a falling Block- or Roof-tagged object that is not ignored enters the
 * trigger, and destroys any object that collides with this one.
 */
using TowerBloxx.Scripts.Gameplay;
using TowerBloxx.Scripts.Controllers;
using UnityEngine;

namespace TowerBloxx.Scripts.Utils
{
	public class Destroyer : MonoBehaviour
	{

		private void OnTriggerEnter2D(Collider2D other)
		{
			if (other.gameObject.CompareTag("Block") || other.gameObject.CompareTag("Roof"))
			{
				Block block = other.gameObject.GetComponent<Block>();

				// A tagged object without a Block component, or one that is ignored or not in the
				// Falling state, passes without ending the game.
				if (block && !block.IsIgnored && block.State == Block.BlockState.Falling)
				{
					GameController.Instance.GameOver();
				}
			}
		}
		
		private void OnCollisionEnter2D(Collision2D other)
		{
			Destroy(other.gameObject);
		}
	}
}
