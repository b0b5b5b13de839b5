using System;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace CalsaLio.Strange
{
	/// <summary>
	/// A view that raises OnClick with the new value when the Toggle on its object changes.
	/// </summary>
	public class HToggle : View
	{
		public event Action<bool> OnClick;

		protected override void Awake()
		{
			GetComponent<Toggle>().onValueChanged.AddListener(OnToggleChanged);
			base.Awake();
		}

		private void OnToggleChanged(bool value)
		{
			OnClick?.Invoke(value);
		}
	}
}
