using CalsaLio.Core.Signals;
using CalsaLio.Strange;
using UnityEngine.SceneManagement;

namespace CalsaLio.GameplayUI.BottomMenu
{
	/// <summary>
	/// The button that restarts the game by reloading the scene.
	/// </summary>
	public class RestartButton : HButton
	{
		[Inject]
		private GameRestartSignal gameRestart;

		protected override void OnButtonClick()
		{
			base.OnButtonClick();
			gameRestart.Dispatch();
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
	}
}
