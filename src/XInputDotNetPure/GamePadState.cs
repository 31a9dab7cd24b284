using System;
using System.Runtime.InteropServices;

namespace XInputDotNetPure
{
	// The state of one pad as GamePad.GetState reads it from the native XInput call.
	public struct GamePadState
	{
		// Laid out as XInput's XINPUT_STATE, so Marshal can copy it from the native buffer.
		[StructLayout(LayoutKind.Sequential)]
		internal struct RawState
		{
			public uint dwPacketNumber;
			public GamePad Gamepad;

			[StructLayout(LayoutKind.Sequential)]
			public struct GamePad
			{
				public ushort dwButtons;
				public byte bLeftTrigger;
				public byte bRightTrigger;
				public short sThumbLX;
				public short sThumbLY;
				public short sThumbRX;
				public short sThumbRY;
			}
		}

		bool isConnected;

		internal GamePadState(bool isConnected, RawState rawState)
		{
			this.isConnected = isConnected;
		}

		public bool IsConnected
		{
			get { return isConnected; }
		}
	}
}
