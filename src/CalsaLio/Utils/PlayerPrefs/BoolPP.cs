namespace CalsaLio.Utils.PlayerPrefs
{
	/// <summary>
	/// A bool kept in PlayerPrefs under a key, stored as 0 or 1.
	/// </summary>
	public class BoolPP
	{
		private readonly string key;

		public BoolPP(string key)
		{
			this.key = key;
		}

		public bool Value
		{
			get => UnityEngine.PlayerPrefs.GetInt(key) != 0;
			set => UnityEngine.PlayerPrefs.SetInt(key, value ? 1 : 0);
		}

		public static implicit operator bool(BoolPP pp)
		{
			return pp.Value;
		}
	}
}
