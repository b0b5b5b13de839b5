using CalsaLio.Config;
using UnityEngine;

namespace CalsaLio.GameplayUI.Config
{
	/// <summary>
	/// The colours of the gameplay UI.
	/// </summary>
	public class GameplayUIViewConfig : AbstractConfig
	{
		private readonly Color[] colors =
		{
			Color.white,
			new Color(0.3f, 0.8f, 0.3f)
		};

		public Color GetColor(GameplayUIColorType type)
		{
			return colors[(int)type];
		}
	}
}
