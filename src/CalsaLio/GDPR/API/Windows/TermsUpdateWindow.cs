using strange.extensions.mediation.impl;

namespace CalsaLio.GDPR.API.Windows
{
	/// <summary>
	/// The window that tells of updated terms.
	/// </summary>
	public class TermsUpdateWindow : View
	{
	}
}
