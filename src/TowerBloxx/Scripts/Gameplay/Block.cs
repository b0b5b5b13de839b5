/*
 * Runs the lifecycle of one tower block. It scales in from zero and becomes Idle when the tween
 * completes, follows the hook's rotation while hanging, and on Release detaches and turns on
 * physics. Release records whether its x is within the stage's perfect threshold of the tower's
 * last block center. The first collision while Falling, with the game not over, grounds it, plays
 * the perfect effects if flagged, plays the landing sound and adds it to the tower. OnGameOver
 * marks every live block ignored. TowerObject is shared by all blocks.
 */
using DG.Tweening;
using CalsaLio.Utils;
using TowerBloxx.Scripts.Controllers;
using UnityEngine;

namespace TowerBloxx.Scripts.Gameplay
{
	/// <summary>
	/// Block falling, visual effects etc.
	/// </summary>
	public class Block : MonoBehaviour
	{
		/// <summary>
		/// Stays Unknown until the scale-in tween finishes. Hook only releases Idle blocks, so an
		/// early touch cannot drop it.
		/// </summary>
		public BlockState State;

		public bool DisableCameraUpdate;
		public bool CameraShakeOnFall;
		public bool IsPerfectFall;

		public GameObject[] Addons;
		public GameObject TextPrefab;
		public GameObject ParticlesPrefab;
		public GameObject PerfectEffectPrefab;

		public static Tower TowerObject;

		Rigidbody2D rb;
		bool isIgnored;
		bool firstTouch = true;

		float perfectThreshold = 0.1f;

		public bool IsIgnored => isIgnored;

		public enum BlockState
		{
			Unknown,
			Idle,
			Falling,
			Grounded,
		}

		void Awake()
		{
			transform.localScale = Vector3.zero;
			transform.DOScale(Vector3.one, 0.2f).onComplete += () => { State = BlockState.Idle; };

			if (!TowerObject)
			{
				TowerObject = GameObject.FindGameObjectWithTag("BaseBlock").GetComponent<Tower>();
			}

			rb = gameObject.GetComponent<Rigidbody2D>();
			// The threshold is fixed at spawn, so it uses the stage that was current then.
			perfectThreshold = LevelController.Instance.GetSettingsForCurrentStage().PerfectThreshold;

			GameEvents.OnGameOver += Ignore;
		}

		void OnDestroy()
		{
			GameEvents.OnGameOver -= Ignore;
		}

		public void Destroy()
		{
			if (rb)
			{
				// The body is made dynamic so physics keeps moving it while it shrinks over 1 s
				// before destruction.
				rb.bodyType = RigidbodyType2D.Dynamic;
			}

			transform.DOScale(Vector3.zero, 1f).onComplete += () => { Destroy(gameObject); };
		}

		void Update()
		{
			// While physics is off and it hangs from the hook, the block copies the hook's
			// rotation so it swings with the rope.
			if (rb && !rb.simulated && transform.parent)
			{
				transform.rotation = transform.parent.rotation;
			}
		}

		public void Release()
		{
			if (State != BlockState.Idle)
			{
				return;
			}

			IsPerfectFall = false;

			State = BlockState.Falling;
			transform.parent = null;

			float centerX = TowerObject.GetLastBlockCenter();

			// The comparison is strict. For example, with a threshold of 0.1 and a center of 2.0,
			// x = 2.05 is perfect and x = 2.1 is not.
			if (Mathf.Abs(centerX - transform.position.x) < perfectThreshold)
			{
				IsPerfectFall = true;
			}

			rb.simulated = true;

			rb.DORotate(0, 0.5f).SetEase(Ease.OutQuint);
		}

		void OnCollisionEnter2D(Collision2D other)
		{
			if (isIgnored)
			{
				return;
			}

			// firstTouch keeps the effects and the tower registration to one time even if the
			// block bounces.
			if (firstTouch && State == BlockState.Falling && !GameController.Instance.IsGameOver)
			{
				firstTouch = false;
				State = BlockState.Grounded;

				if (IsPerfectFall)
				{
					if (Addons.Length > 0)
					{
						// The index from Tower.UniqueRandom.Get() must stay within the length of
						// Addons.
						Instantiate(Addons[Tower.UniqueRandom.Get()], transform);
					}

					if (ParticlesPrefab)
					{
						Instantiate(ParticlesPrefab, transform);
					}

					if (TextPrefab)
					{
						Instantiate(TextPrefab, transform);
					}

					if (PerfectEffectPrefab)
					{
						Instantiate(PerfectEffectPrefab, transform);
						// The second effect appears on the object the block landed on.
						Instantiate(PerfectEffectPrefab, other.transform);
					}

					HSingleton<AudioController>.Instance.PlaySound(SoundType.PerfectFall);
				}

				HSingleton<AudioController>.Instance.PlaySound(SoundType.BlockFall);
				TowerObject.AddBlockToTower(rb.gameObject);
			}

			// Any collision that is not ignored leaves the block Grounded, even when the branch
			// above was skipped.
			State = BlockState.Grounded;
		}

		void Ignore()
		{
			isIgnored = true;
		}
	}
}
