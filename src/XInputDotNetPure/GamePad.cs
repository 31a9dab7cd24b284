/*
 * Reads gamepad state and sets vibration through native XInput calls.
 */
using System;
using System.Runtime.InteropServices;
using XInputDotNetPure;

namespace XInputDotNetPure
{
	// Provides interface to access GamePad.
	public class GamePad
	{
		public static GamePadState GetState(PlayerIndex playerIndex)
		{
			// The native call writes into this unmanaged buffer, which is then copied into a
			// managed struct and freed.
			IntPtr ptr = Marshal.AllocHGlobal(
				Marshal.SizeOf(typeof(GamePadState.RawState))
			);
			
			uint result = Imports.XInputGamePadGetState((uint)playerIndex, ptr);
			
			GamePadState.RawState state = (GamePadState.RawState)
				Marshal.PtrToStructure(ptr, typeof(GamePadState.RawState));
			Marshal.FreeHGlobal(ptr);
			
			// A zero native result is passed as the state's first flag.
			return new GamePadState(result == 0, state);
		}

		public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
		{
			Imports.XInputGamePadSetState((uint)playerIndex, leftMotor, rightMotor);
		}
	}
}
