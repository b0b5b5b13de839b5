namespace CalsaLio.Utils.PlayerPrefs
{
	/// <summary>
	/// An int kept in PlayerPrefs under a key.
	/// </summary>
	public class IntPP
	{
		private readonly string key;
		private readonly int defaultValue;

		public IntPP(string key, int defaultValue)
		{
			this.key = key;
			this.defaultValue = defaultValue;
		}

		public int Value
		{
			get => UnityEngine.PlayerPrefs.GetInt(key, defaultValue);
			set => UnityEngine.PlayerPrefs.SetInt(key, value);
		}

		public static implicit operator int(IntPP pp)
		{
			return pp.Value;
		}
	}
}
