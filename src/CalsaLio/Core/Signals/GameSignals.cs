using strange.extensions.signal.impl;

namespace CalsaLio.Core.Signals
{
	/// <summary>
	/// Dispatched when a game starts.
	/// </summary>
	public class GameStartSignal : Signal
	{
	}

	/// <summary>
	/// Dispatched when a game ends.
	/// </summary>
	public class GameEndSignal : Signal
	{
	}

	/// <summary>
	/// Dispatched when the game is paused.
	/// </summary>
	public class GamePauseSignal : Signal
	{
	}

	/// <summary>
	/// Dispatched when the game restarts.
	/// </summary>
	public class GameRestartSignal : Signal
	{
	}

	/// <summary>
	/// Dispatched when the player continues a lost game.
	/// </summary>
	public class GameContinueSignal : Signal
	{
	}
}
