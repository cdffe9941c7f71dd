// Stand-in for the XInputDotNetPure gamepad wrapper: four pads that the host connects and sets
// (the two triggers from 0 to 1 and the X button), read by TimeMaster. A pad that isn't connected,
// and a default GamePadState, read as not connected, triggers 0 and X released.
namespace XInputDotNetPure
{
	public enum PlayerIndex { One, Two, Three, Four }

	public enum ButtonState { Released, Pressed }

	public struct GamePadTriggers
	{
		public float Left, Right;
	}

	public struct GamePadButtons
	{
		public ButtonState X;
	}

	public struct GamePadState
	{
		public bool IsConnected;
		public GamePadTriggers Triggers;
		public GamePadButtons Buttons;
	}

	public static class GamePad
	{
		static readonly GamePadState[] pads = new GamePadState[4];

		public static GamePadState GetState(PlayerIndex playerIndex) => pads[(int)playerIndex];

		/// <summary>For the host: connects the pad and sets its triggers (clamped to 0..1) and X button.</summary>
		public static void Set(PlayerIndex playerIndex, float left, float right, bool x)
		{
			pads[(int)playerIndex] = new GamePadState
			{
				IsConnected = true,
				Triggers = new GamePadTriggers { Left = System.Math.Clamp(left, 0, 1), Right = System.Math.Clamp(right, 0, 1) },
				Buttons = new GamePadButtons { X = x ? ButtonState.Pressed : ButtonState.Released },
			};
		}

		/// <summary>For the host: unplugs every pad.</summary>
		public static void Reset() => System.Array.Clear(pads);
	}
}
