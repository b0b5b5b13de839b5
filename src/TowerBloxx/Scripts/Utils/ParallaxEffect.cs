/*
 * Parallax layer that rises into place on start and shifts up by offset after each block fall that
 * does not disable camera updates. The static duration is shared by all layers. Each Start
 * subtracts 0.1 s from it before use and each OnDestroy adds 0.1 s back, so three layers starting
 * in turn rise over 0.7, 0.6 and 0.5 seconds.
 */
using DG.Tweening;
using TowerBloxx.Scripts.Controllers;
using TowerBloxx.Scripts.Gameplay;
using UnityEngine;

namespace TowerBloxx.Scripts.Utils
{
    public class ParallaxEffect : MonoBehaviour
    {

        static float duration = .8f;
        [SerializeField]
        private float offset = 0;
        [SerializeField]
        private float speed = 0;
        [SerializeField]
        private float origin = -20;
        private float startPos;

        void Start()
        {
            GameEvents.OnBlockFall += OnBlockFall;
            duration -= .1f;
            startPos = transform.position.y;
            // Snaps to local Y origin first so the second tween visibly slides the layer up to its
            // starting height.
            transform.DOLocalMoveY(origin, 0);
            transform.DOLocalMoveY(startPos, duration);
        }

        private void OnBlockFall(Block block)
        {
            if (!block.DisableCameraUpdate)
            {
                // The tween starts from the current height, so successive falls stack their
                // offsets.
                transform.DOMoveY(transform.position.y + offset, .8f).SetEase(Ease.OutCirc);
            }

        }

        void OnDestroy()
        {
            GameEvents.OnBlockFall -= OnBlockFall;
            duration += .1f;
        }
    }

}
