namespace CalsaLio.Strange
{
	/// <summary>
	/// A mediator that receives the clicks of its HButton view in OnClick.
	/// </summary>
	public class HButtonMediator<T> : HMediator<T> where T : HButton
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

		protected virtual void OnClick()
		{
		}
	}
}
