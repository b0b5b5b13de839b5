using UnityEngine;

namespace CalsaLio.Utils
{
	/// <summary>
	/// Gives the scene's one T, adding it on a new object when the scene has none.
	/// </summary>
	public class HSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
					if (instance == null)
						instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
				return instance;
			}
		}
	}
}
