/*
 * Rebuilds a stacked tower of block sprites under baseBlock and caps it with a roof sprite.
 * AddOffset records block X positions before a build, and Build consumes and then clears them.
 * Build first removes the previous children, then stacks height blocks, each placed one sprite
 * height above the last, and then sets ready. GetTopPosition returns half of the summed block
 * heights, and IsReady reports true after Build until Reset clears it.
 */
using System.Collections.Generic;
using DG.Tweening;
using TowerBloxx.Scripts.Controllers;
using TowerBloxx.Scripts.Gameplay;
using TowerBloxx.Scripts.Utils;
using UnityEngine;

namespace TowerBloxx.Scripts.Map
{
    public class TowerBuilder : MonoBehaviour
    {
        /// <summary>
        /// Set by whichever builder ran Awake last; other scripts reach the builder through it.
        /// </summary>
        public static TowerBuilder Instance;
        
        [SerializeField] private Transform baseBlock;
        /// <summary>
        /// Half of the stacked block heights from the latest Build; Build resets it to 0 first.
        /// </summary>
        private float topPosition = 0;
        
        [SerializeField] private GameObject blockPrefab;
        [SerializeField] private Sprite roofSprite;

        private bool ready = false;

        /// <summary>
        /// Block X positions in the order AddOffset received them; Build reads them by block index
        /// and then replaces the list.
        /// </summary>
        private List<float> offsets = new List<float>();

        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            offsets = new List<float>();
        }

        public void Build(int height)
        {
            // Unity's Destroy is deferred to the end of the frame, so the old children are gone
            // only after this Build finishes.
            foreach (Transform child in baseBlock.transform)
            {
                Destroy(child.gameObject);
            }

            // The step defaults to the base block's sprite height; a stage's block sprite replaces
            // it and carries over to later blocks when no stage is returned.
            float offsetToNextPosition = baseBlock.GetComponent<SpriteRenderer>().size.y;
            
            float position = 0;
            
            topPosition = 0;
            
            for (int i = 0; i < height ; ++i)
            {

                GameObject newBlock = Instantiate(blockPrefab, baseBlock.transform);

                // The block index is passed as the score, so the lookup picks the stage for that
                // index; with no stage, the block keeps the prefab sprite.
                var stage = LevelController.Instance.GetStageForScore(i);

                if (stage)
                {
                    newBlock.GetComponent<SpriteRenderer>().sprite = stage.BlockSprite;
                    offsetToNextPosition = stage.BlockSprite.bounds.size.y;
                }

                // Index 0 and the last recorded offset are never applied. Only offsets smaller
                // than half the block width, left or right, shift a block sideways.
                if (offsets != null && i.IsInRange(1, offsets.Count-1) && Mathf.Abs(offsets[i]) < stage.BlockSprite.bounds.size.x / 2)
                {
                    // Zero-duration tweens place the block at once rather than animating it.
                    newBlock.transform.DOLocalMoveX(offsets[i], 0);
                }
                
                
                // Example: with every step 1 and a height of 3, blocks sit at local Y 0, 1 and 2,
                // the roof at 3, and topPosition ends at 1.5.
                newBlock.transform.DOLocalMoveY(position , 0);
 
                position += offsetToNextPosition;
                
                topPosition += offsetToNextPosition * .5f;
            }

            GameObject roofBlock = Instantiate(blockPrefab, baseBlock.transform);
            roofBlock.GetComponent<SpriteRenderer>().sprite = roofSprite;
            roofBlock.transform.DOLocalMoveY(position , 0);
            
            ready = true;
            
            // Offsets apply to one build only, so the next build starts with an empty list.
            offsets = new List<float>();
        }

        public float GetTopPosition()
        {
            return topPosition;
        }

        public bool IsReady()
        {
            return ready;
        }

        public void Reset()
        {
            ready = false;
        }
        
        public void AddOffset(Block block)
        {
            // Stores the block's world X position; the null-conditional skips the call when the
            // list is null.
            offsets?.Add(block.gameObject.transform.position.x);
        }
    }
    
}
