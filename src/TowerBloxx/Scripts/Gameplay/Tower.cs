/*
 * Keeps the stack of landed blocks and drives stage and level progress from it. AddBlockToTower is
 * the entry point for each landed block. It counts the block toward the current stage, may advance
 * the stage, parents the block here, records its rigidbody, shows highscore and perfect-drop
 * effects, raises OnBlockFall and adds score. A roof landing on a completed level schedules
 * CompleteLevel. Update trims the stack to blocksLimit by destroying the oldest block and freezing
 * the new bottom one. The static UniqueRandom is recreated on Start and resized on stage changes
 * to match the block prefab's addon count.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

using CalsaLio.API;
using CalsaLio.Utils;

using TowerBloxx.Scripts.Config;
using TowerBloxx.Scripts.Controllers;
using TowerBloxx.Scripts.Utils;
using TowerBloxx.Scripts.Map;

namespace TowerBloxx.Scripts.Gameplay
{
    public class Tower : MonoBehaviour
    {
        public static TowerBloxx.Scripts.Utils.Random UniqueRandom;

        [SerializeField]
        private int blocksLimit;

        [SerializeField]
        private int blocksInStage;

        private int currentBlocksNumber;
        private int totalBlocksNumber;
        
        private List<Rigidbody2D> blocks;

        [SerializeField]
        private GameObject rebirthBlock;

        [SerializeField]
        private GameObject newHighscorePrefab;

        [SerializeField]
        private GameObject newHighscoreText;

        [SerializeField]
        private GameObject newLevelParticlesPrefab;

        [SerializeField]
        private GameObject perfectLinePrefab;

        [SerializeField]
        private Transform rebirthPosition;

        private GameObject roof;
        private bool isTowerCompleted;


        void Awake()
        {
            // Drops every existing OnBlockFall subscriber when the tower is created; components
            // such as Stabilizer subscribe again in their own Start.
            GameEvents.OnBlockFall = null;
        }

        void Start()
        {
            blocks = new List<Rigidbody2D>();
            UniqueRandom = new TowerBloxx.Scripts.Utils.Random();

            GameEvents.OnStageChange += OnStageChange;
            GameEvents.OnGameContinue += RebuildTower;
            totalBlocksNumber = 0;
            isTowerCompleted = false;
        }

        void Update()
        {
            // Example with blocksLimit 10: at ten blocks, blocks[1] is made static, blocks[0] is
            // destroyed and nine remain, one removal per frame. The Count > 1 check keeps at least
            // one block even with a limit of 0 or 1.
            if (blocks.Count >= blocksLimit && blocks.Count > 1)
            {
                if (blocks[1].bodyType == RigidbodyType2D.Dynamic)
                    blocks[1].bodyType = RigidbodyType2D.Static;
                Destroy(blocks[0].gameObject);
                blocks.RemoveAt(0);
            }
        }

        public void AddBlockToTower(GameObject block)
        {
            // currentBlocksNumber counts blocks in the current stage and is reset by
            // TrySetNextStage; totalBlocksNumber only grows.
            currentBlocksNumber++;
            totalBlocksNumber++;

            bool isRoof = block.gameObject.CompareTag("Roof");

            // The highscore check runs before Score.Instance.Add below, so it compares the score
            // as it was before this block.
            ShowHighscoreEffect(block.transform);
            TrySetNextStage();
            block.transform.parent = transform;
            blocks.Add(block.GetComponent<Rigidbody2D>());

            var blockComponent = block.GetComponent<Block>();
            ShowBlockEffects(blockComponent);

            // Subscribers see the block after it has been added to the list, so its rigidbody is
            // already the last entry.
            if (GameEvents.OnBlockFall != null)
                GameEvents.OnBlockFall(blockComponent);

            // Add block to map Line
            if (TowerBuilder.Instance)
                TowerBuilder.Instance.AddOffset(blockComponent);

            Score.Instance.Add();

            if (isRoof && LevelController.Instance.IsLevelCompleted())
            {
                roof = block.gameObject;
                // Completion is delayed by the configured time. CompleteLevel then does nothing if
                // the game has ended or been continued in the meantime.
                Invoke(nameof(CompleteLevel), LevelController.Instance.Config.TimeToCompleteLevel);
            }
        }

        public void CompleteLevel()
        {
            if (!GameController.Instance.IsGameOver && !GameController.Instance.IsGameContinued)
            {
                GameController.Instance.IsGameWon = true;
                LevelController.Instance.SetNextLevel();

                var camera = GameObject.FindGameObjectWithTag("MainCamera");
                Instantiate(newLevelParticlesPrefab, camera.transform);
            }
        }

        /// <summary>
        /// Returns the x of the most recently added block, or the tower's own x when there is none.
        /// The Unity bool check also treats a destroyed block as absent.
        /// </summary>
        public float GetLastBlockCenter()
        {
            var lastBlock = blocks.LastOrDefault();

            if (lastBlock)
            {
                return lastBlock.transform.position.x;
            }

            return transform.position.x;
        }

        void OnStageChange(Stage stage)
        {
            var stageSettings = LevelController.Instance.GetSettingsForCurrentStage();
            blocksLimit = stageSettings.MaxBlocksInTower;
            blocksInStage = LevelController.Instance.GetBlocksNumberForCurrentStage();

            // UniqueRandom is reinitialized only when the new stage's prefab has a different addon
            // count, so its state carries over between stages with equal counts.
            var addonsNumber = stage.BlockPrefab.GetComponent<Block>().Addons.Length;
            if (addonsNumber != UniqueRandom.Size())
            {
                UniqueRandom.Initialize(addonsNumber);
            }
        }

        void RebuildTower()
        {
            // On continue, every stored block is destroyed. If a rebirth prefab is set, one is
            // placed at rebirthPosition offset by the camera height and becomes the only entry.
            for (int i = 0; i < blocks.Count; i++)
            {
                if (blocks[i])
                    Destroy(blocks[i].gameObject);
            }
            blocks.Clear();

            if (rebirthBlock)
            {
                var camera = GameObject.FindGameObjectWithTag("MainCamera");

                var rebirth = Instantiate(rebirthBlock, transform);
                rebirth.transform.DOMoveY(camera.transform.position.y + rebirthPosition.position.y, 0);
                blocks.Add(rebirth.GetComponent<Rigidbody2D>());
            }
        }

        /// <summary>
        /// Converts a block count to a height by walking the stages in order. Each whole stage adds
        /// BlocksInStage times its prefab's collider height; the stage containing the score adds
        /// only the remainder. Example: two stages of 5 blocks with heights 1 and 2, score 7: the
        /// first adds 5, the second reaches 10 &gt; 7, so number = 2 and it adds 4, giving base +
        /// 9. The local blocksInStage shadows the field.
        /// </summary>
        public float GetPositionForScore(int score)
        {
            int blocksNumber = 0;
            float position = transform.position.y;

            for (int i = 0; i < LevelController.Instance.StageData.Length; i++)
            {
                var blocksInStage = LevelController.Instance.GetSettingsForStage(i).BlocksInStage;
                blocksNumber += blocksInStage;

                if (blocksNumber > score)
                {
                    blocksNumber -= blocksInStage;
                    var number = score - blocksNumber;

                    var stage = LevelController.Instance.StageData[i];
                    position += number * stage.BlockPrefab.GetComponent<BoxCollider2D>().size.y;
                    break;
                }
                else if (blocksNumber <= score)
                {
                    var stage = LevelController.Instance.StageData[i];
                    position += blocksInStage * stage.BlockPrefab.GetComponent<BoxCollider2D>().size.y;
                }
            }

            return position;
        }

        private void ShowBlockEffects(Block block)
        {
            if (block.IsPerfectFall)
            {
                Score.Instance.PerfectBlocks++;

                // Blocks flagged DisableCameraUpdate get no perfect line. Otherwise the line is
                // parented to the last list entry, which at this point is the block just added.
                if (!block.DisableCameraUpdate)
                {
                    if (blocks.Count > 0)
                    {
                        Instantiate(perfectLinePrefab, blocks[blocks.Count - 1].transform);
                    }
                    else
                    {
                        Instantiate(perfectLinePrefab, transform);
                    }
                }
            }
        }

        private void ShowHighscoreEffect(Transform block)
        {
            // Fires only while the running score equals the stored best and is greater than 1.
            if (Score.Instance.CurrentScore > 1 
                && Score.Instance.CurrentScore == HApi.Gameplay.GetBestScore())
            {
                var highscoreEffect = Instantiate(newHighscorePrefab, block.transform);
                highscoreEffect.transform.DOLocalMoveY(-5f, 0f);
                var camera = GameObject.FindGameObjectWithTag("MainCamera");
                Instantiate(newHighscoreText, camera.transform).GetComponent<TextAnimator>().Play();
                HSingleton<AudioController>.Instance.PlaySound(SoundType.Highscore);
            }
        }

        private void TrySetNextStage()
        {
            // Example with blocksInStage 8: the eighth block of a stage advances the stage and
            // restarts the count at 0.
            if (currentBlocksNumber >= blocksInStage)
            {
                LevelController.Instance.SetNextStage();
                currentBlocksNumber = 0;
            }
        }
    }
}
