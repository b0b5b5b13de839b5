using CalsaLio.API;
using CalsaLio.Utils;
using UnityEngine;

namespace TowerBloxx.Scripts.Controllers
{
	public enum SoundType
	{
		PerfectFall,
		BlockFall,
		Highscore,
		StabilizerHit
	}

	/// <summary>
	/// Plays the gameplay sounds through the SDK.
	/// </summary>
	public class AudioController : HSingleton<AudioController>
	{
		/// <summary>
		/// One clip per SoundType, in its order.
		/// </summary>
		[SerializeField]
		private AudioClip[] clips;

		public void PlaySound(SoundType type)
		{
			HApi.Gameplay.PlaySfx(clips[(int)type]);
		}
	}
}
