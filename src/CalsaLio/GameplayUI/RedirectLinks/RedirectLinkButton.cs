using CalsaLio.Strange;
using UnityEngine;

namespace CalsaLio.GameplayUI.RedirectLinks
{
	/// <summary>
	/// The button that opens an outside link of the given type.
	/// </summary>
	public class RedirectLinkButton : HButton
	{
		[SerializeField]
		private RedirectLinkType type;

		public RedirectLinkType Type => type;
	}
}
