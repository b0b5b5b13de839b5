using strange.extensions.mediation.impl;

namespace CalsaLio.Strange
{
	/// <summary>
	/// A mediator bound to the view of type T on its own object.
	/// </summary>
	public class HMediator<T> : Mediator where T : View
	{
		protected T View => GetComponent<T>();
	}
}
