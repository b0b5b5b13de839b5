/*
 * A trigger on a child of a block: on first contact it moves a perfect-fall block onto the tower's
 * top x, halves the block's velocity, and destroys itself so it fires only once.
 */
using UnityEngine;
using DG.Tweening;

using TowerBloxx.Scripts.Config;
using TowerBloxx.Scripts.Controllers;

namespace TowerBloxx.Scripts.Gameplay
{
    public class Snap : MonoBehaviour
    {
        private Rigidbody2D rb;

        void Start()
        {
            rb = transform.parent.GetComponent<Rigidbody2D>();
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            var block = transform.parent.GetComponent<Block>();

            if (block.IsPerfectFall)
            {
                rb.DOMoveX(Block.TowerObject.GetLastBlockCenter(), 0);
            }

            rb.velocity = rb.velocity/2;
            Destroy(gameObject);
        }
    }
}
