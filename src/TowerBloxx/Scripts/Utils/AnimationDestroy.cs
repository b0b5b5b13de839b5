/*
 * Destroys the object once the length of its Animator's current layer-0 state has passed after
 * Start.
 */
using UnityEngine;

namespace TowerBloxx.Scripts.Utils
{
	public class AnimationDestroy : MonoBehaviour
	{
		void Start()
		{
			Destroy(gameObject, GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
		}
		
	}
}
