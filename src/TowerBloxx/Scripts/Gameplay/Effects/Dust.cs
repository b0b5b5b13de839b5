/*
 * Spawns one dust particle system when a Block-tagged collider enters its trigger. It destroys its
 * own object once that system stops emitting and has no live particles.
 */
using UnityEngine;

namespace TowerBloxx.Scripts.Gameplay.Effects
{
	/// <summary>
	/// Plays dust effect on the ground level.
	/// </summary>
	public class Dust : MonoBehaviour
	{
		public GameObject DustPrefab;

		private ParticleSystem dust;

		void Update()
		{
			if (dust && !dust.isEmitting && dust.particleCount == 0)
			{
				Destroy(gameObject);
			}
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			if (!dust && other.gameObject.CompareTag("Block"))
			{
				dust = Instantiate(DustPrefab, transform).GetComponent<ParticleSystem>();
				dust.Play();
			}
		}
	}
}
