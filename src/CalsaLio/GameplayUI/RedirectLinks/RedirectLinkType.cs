namespace CalsaLio.GameplayUI.RedirectLinks
{
	/// <summary>
	/// The outside links a redirect button can open.
	/// </summary>
	public enum RedirectLinkType
	{
		None,
		FacebookEvbeTia,
		MoreEvbeTia
	}
}
