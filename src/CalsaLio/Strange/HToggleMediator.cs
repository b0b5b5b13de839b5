namespace CalsaLio.Strange
{
	/// <summary>
	/// A mediator that receives the changes of its HToggle view in OnClick.
	/// </summary>
	public class HToggleMediator<T> : HMediator<T> where T : HToggle
	{
		public override void OnRegister()
		{
			base.OnRegister();
			View.OnClick += OnClick;
		}

		public override void OnRemove()
		{
			base.OnRemove();
			View.OnClick -= OnClick;
		}

		protected virtual void OnClick(bool value)
		{
		}
	}
}
