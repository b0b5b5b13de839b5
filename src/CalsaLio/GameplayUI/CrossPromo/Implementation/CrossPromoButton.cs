using CalsaLio.Strange;
using UnityEngine;

namespace CalsaLio.GameplayUI.CrossPromo.Implementation
{
	/// <summary>
	/// The button that promotes another game.
	/// </summary>
	public class CrossPromoButton : HButton
	{
		[SerializeField]
		private string promotedGameName;

		public string PromotedGameName => promotedGameName;
	}
}
