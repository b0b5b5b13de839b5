/*
 * On start, swings the object endlessly between its rotation and a random Z angle in [-60, 60]
 * degrees, each leg lasting 2 to 4 seconds after a 0.5 to 1 second delay.
 */
using DG.Tweening;
using UnityEngine;

namespace TowerBloxx.Scripts.Map
{
    public class Ray : MonoBehaviour
    {

        void Start()
        {
            
            transform
                .DORotate(
                    new Vector3(0, 0, Random.Range(-60f, 60f)),
                    Random.Range(2f, 4f))
                .SetLoops(-1, LoopType.Yoyo)
                .SetDelay(Random.Range(.5f,1f))
                .SetEase(Ease.InOutBack);
        }
        
    }

}
