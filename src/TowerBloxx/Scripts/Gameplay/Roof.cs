/*
 * Picks the roof's sprite at random from the serialized list on start. Integer Random.Range
 * excludes its upper bound, and the list must not be empty.
 */
using UnityEngine;
using System.Collections.Generic;
using TowerBloxx.Scripts.Controllers;

namespace TowerBloxx.Scripts.Gameplay
{
    public class Roof : MonoBehaviour
    {
        [SerializeField]
        private List<Sprite> sprites;

        // Start is called before the first frame update
        void Start()
        {
            var spriteRenderer = GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = sprites[Random.Range(0, sprites.Count)];
        }
    }
}
