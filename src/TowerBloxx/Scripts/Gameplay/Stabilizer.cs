/*
 * Moves a left or right arm that closes in on the tower as perfect drops pile up, then catches it.
 * Each block fall raises a step counter on a perfect drop until it reaches the stage's threshold;
 * a non-perfect drop, or a perfect drop once the threshold has been reached, resets it to zero.
 * The arm's x is interpolated from the screen edge toward the block's side by step/threshold, and
 * its y follows the block. At the threshold its collider turns on, and the first block it hits
 * spawns a fresh arm while this one is parented to that block as a static body. Continuing the
 * game returns the arm to the edge, and roof generation disables it permanently.
 */
using UnityEngine;
using DG.Tweening;

using CalsaLio.Utils;

using TowerBloxx.Scripts.Config;
using TowerBloxx.Scripts.Controllers;

namespace TowerBloxx.Scripts.Gameplay
{
    public class Stabilizer : MonoBehaviour
    {
        public enum Type
        {
            Left,
            Right
        }

        public GameObject StabilizerPrefab;
        public float StartPosition = -4.0f;

        private bool isEnabled = true;
        private bool isActive;
        private int threshold = 3;

        private BoxCollider2D boxCollider;
        private int step;

        [SerializeField]
        private Type stabilizerType;

        void Start()
        {
            boxCollider = gameObject.GetComponent<BoxCollider2D>();
            // The collider stays off until step reaches the threshold, so the arm cannot touch
            // blocks any earlier.
            boxCollider.enabled = false;

            SetupStartPosition(0f);

            threshold = LevelController.Instance.GetSettingsForCurrentStage().ArmsThreshold;

            GameEvents.OnBlockFall += UpdatePosition;
            GameEvents.OnGameContinue += ResetPosition;
            GameEvents.OnRoofGenerated += Disable;
        }

        void OnDestroy()
        {
            GameEvents.OnBlockFall -= UpdatePosition;
            GameEvents.OnGameContinue -= ResetPosition;
            GameEvents.OnRoofGenerated -= Disable;
        }

        // Update is called once per frame
        void Update()
        {
            // When the screen edge lies further out than the stored start position, the arm is
            // re-anchored to the new edge. This only happens while step is 0, so an arm that has
            // started advancing is not pulled back.
            if ((StartPosition < 0 && Camera.main.ScreenToWorldPoint(Vector3.zero).x < StartPosition)
                || (StartPosition > 0 && Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x > StartPosition))
            {
                // Fix stabilizer position if needed
                if (step == 0)
                {
                    SetupStartPosition(0.5f);
                }
            }
        }

        void UpdatePosition(Block block)
        {
            // ArmsEnabled is re-read on every fall because the current stage's settings can change
            // between blocks.
            isActive = LevelController.Instance.GetSettingsForCurrentStage().ArmsEnabled;
            
            if (isEnabled && isActive)
            {
                // Example with threshold 3: three perfect drops give steps 1, 2 and 3. A fourth
                // perfect drop fails step < threshold and resets step to 0, as any imperfect drop
                // does.
                if (block.IsPerfectFall && step < threshold)
                {
                    step++;
                }
                else
                {
                    step = 0;
                }

                float x = 0f;

                var blockCollider = block.GetComponent<BoxCollider2D>();

                // An arm on the left side of world x 0 reaches for the block's left edge; an arm
                // on the right reaches for its right edge.
                if (transform.position.x < 0)
                {
                     x = blockCollider.bounds.min.x;

                }
                else
                {
                    x = blockCollider.bounds.max.x;
                }

                // The float cast stops step/threshold from truncating to 0. Example: StartPosition
                // -4, block edge -1 and step 2 of 3 give Lerp(-4, -1, 0.667) = -2.
                transform.DOMoveX(Mathf.Lerp(StartPosition, x, (float)step / threshold), 0.5f).SetEase(Ease.InQuart);
                transform.DOMoveY(block.transform.position.y + blockCollider.offset.y + 0.1f, 0.4f);

                if (step == threshold)
                {
                    boxCollider.enabled = true;
                }
            }
            else if (!isActive)
            {
                // When arms are off for this stage, the arm is sent back to the screen edge.
                SetupStartPosition();
            }
        }

        void OnCollisionEnter2D(Collision2D other)
        {
            if (isEnabled && isActive)
            {
                if (other.gameObject.CompareTag("Block"))
                {
                    // The replacement arm is spawned under the current parent before this one is
                    // re-parented to the block it hit.
                    Instantiate(StabilizerPrefab, transform.parent);
                    isEnabled = false;
                    transform.parent = other.transform;

                    var rb = gameObject.AddComponent<Rigidbody2D>();
                    rb.bodyType = RigidbodyType2D.Static;

                    if (StartPosition < 0)
                    {
                        // Only the left arm (negative start position) plays the hit sound, so two
                        // arms catching together play it once.
                        HSingleton<AudioController>.Instance.PlaySound(SoundType.StabilizerHit);
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the start position from this side's screen edge on every call, then tweens
        /// there. An arm type other than Left or Right destroys the object instead.
        /// </summary>
        private void SetupStartPosition(float speed = 0.2f)
        {
            switch (stabilizerType)
            {
                case Type.Left:
                    StartPosition = Camera.main.ScreenToWorldPoint(Vector3.zero).x;
                    break;
                case Type.Right:
                    StartPosition = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
                    break;
                default:
                    Destroy(gameObject);
                    return;
            }

            transform.DOMoveX(StartPosition, speed).SetEase(Ease.OutQuart);
        }

        private void Disable()
        {
            if (isEnabled)
            {
                SetupStartPosition();
                isEnabled = false;
            }
        }

        private void ResetPosition()
        {
            if (isEnabled && isActive)
            {
                SetupStartPosition();
            }
        }
    }
}
