/*
 * Spawns blocks on the hook and releases them on touch. Setup subscribes to events, takes the
 * current stage's prefab and schedules Generate after 0.6 s. A touch releases an idle held block
 * or tries to generate one. When a block falls, the hook clears its reference and generates the
 * next block. Once the level is completed, Generate spawns a single roof instead, and after the
 * roof falls the arm hides. A continue restores the roof or replaces a block that game over marked
 * as ignored.
 */
using TowerBloxx.Scripts.Controllers;
using UnityEngine;

namespace TowerBloxx.Scripts.Gameplay.Arm
{
	[RequireComponent(typeof(Animator))]
	public class Hook : MonoBehaviour
	{
		private Animator animator;
		private Block block;
		private GameObject blockPrefab;
		private bool isRoofGenerated;
		private bool isInitialized;

		[SerializeField]
		private GameObject roofPrefab;
		[SerializeField]
		private Arm arm;

		public void Setup()
		{
			animator = GetComponent<Animator>();

			GameEvents.OnTouchDown += OnTouchDown;
			GameEvents.OnStageChange += OnStageChange;
			GameEvents.OnBlockFall += OnBlockFall;
			GameEvents.OnGameContinue += OnContinue;

			OnStageChange(LevelController.Instance.GetCurrentStage());
			// Invoke finds the method by name, so Generate must keep this name.
			Invoke("Generate", 0.6f);
			isRoofGenerated = false;
			// Touches do nothing until the first regular block has spawned.
			isInitialized = false;
		}

		void OnDestroy()
		{
			GameEvents.OnBlockFall -= OnBlockFall;
			GameEvents.OnStageChange -= OnStageChange;
			GameEvents.OnTouchDown -= OnTouchDown;
			GameEvents.OnGameContinue -= OnContinue;
		}

		void OnTouchDown()
		{
			// In endless mode the first touch starts the game. With levels enabled the game is
			// started elsewhere.
			if (!GameController.Instance.IsGameStarted && !LevelController.Instance.Config.IsLevelsEnabled)
			{
				GameController.Instance.StartGame();
			}

			// Touches during game over or pause do nothing.
			if (!GameController.Instance.IsGameOver && Time.timeScale > 0 && isInitialized)
			{
				if (block != null && block.State == Block.BlockState.Idle)
				{
					animator.SetBool("ReleaseBlock", true);

					block.Release();
					GameEvents.OnBlockRelease?.Invoke(block);
				}
				else
				{
					// If a block is still scaling in, Generate does nothing because a block is
					// already held.
					Generate();
				}
			}
		}

		private void Release()
		{
			animator.SetBool("ReleaseBlock", false);
		}

		void Generate()
		{
			if (block == null && !isRoofGenerated && !GameController.Instance.IsGameOver)
			{
				if (LevelController.Instance.IsLevelCompleted())
				{
					block = Instantiate(roofPrefab, transform).GetComponent<Block>();

					// This flag blocks every later Generate call, so only one roof comes from this
					// path.
					isRoofGenerated = true;
					GameEvents.OnRoofGenerated?.Invoke();
				}
				else
				{
					block = Instantiate(blockPrefab, transform).GetComponent<Block>();
					isInitialized = true;
				}
			}
		}

		void OnStageChange(Config.Stage stage)
		{
			blockPrefab = stage.BlockPrefab;

			if (stage.BlockSprite)
			{
				// Sets the sprite on the prefab's renderer, so every later instance uses this
				// sprite.
				blockPrefab.GetComponent<SpriteRenderer>().sprite = stage.BlockSprite;
			}
		}

		void OnBlockFall(Block block)
		{
			// The parameter shadows the field, so this clears the held block whichever block fell.
			this.block = null;

			if (isRoofGenerated)
			{
				arm.Hide();
			}

			Generate();
		}

		void OnContinue()
		{
			// The roof is spawned here without going through Generate, and the arm, which hid
			// after the first roof fell, is shown again.
			if (LevelController.Instance.IsLevelCompleted())
			{
				block = Instantiate(roofPrefab, transform).GetComponent<Block>();

				arm.Show();
			}
			else
			{
				// A held block that is still valid is kept. An ignored one is destroyed and
				// replaced.
				if (block == null || block.IsIgnored)
				{
					if (block)
					{
						Destroy(block.gameObject);
						block = null;
					}

					Generate();
				}
			}
		}
	}
}
