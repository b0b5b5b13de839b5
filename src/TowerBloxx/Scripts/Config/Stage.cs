using UnityEngine;

namespace TowerBloxx.Scripts.Config
{
	/// <summary>
	/// One stage's look: its block prefab and sprite, its scenery and its particle effects.
	/// </summary>
	public class Stage : ScriptableObject
	{
		public GameObject BlockPrefab;
		public Sprite BlockSprite;
		public GameObject Environment;
		public GameObject[] Effects;
	}
}
