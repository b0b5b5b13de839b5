using System;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace CalsaLio.Strange
{
	/// <summary>
	/// A view that raises OnClick when the Button on its object is clicked, and OnShow each time it is shown.
	/// </summary>
	public class HButton : View
	{
		public event Action OnClick;
		public event Action OnShow;

		protected override void Awake()
		{
			GetComponent<Button>().onClick.AddListener(OnButtonClick);
			base.Awake();
		}

		protected virtual void OnEnable()
		{
			OnShow?.Invoke();
		}

		protected virtual void OnButtonClick()
		{
			OnClick?.Invoke();
		}
	}
}
