/*
 * Ends the game as soon as any object not tagged TowerBase collides with the foundation.
 */
using UnityEngine;

using TowerBloxx.Scripts.Controllers;

namespace TowerBloxx.Scripts.Gameplay
{
    public class Fundaments : MonoBehaviour
    {
        void OnCollisionEnter2D(Collision2D other)
        {
            if (!other.gameObject.CompareTag("TowerBase"))
            {
                GameController.Instance.GameOver();
            }
        }
    }
}
