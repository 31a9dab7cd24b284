using System;
using System.Runtime.InteropServices;

namespace XInputDotNetPure
{
	// What GamePad.GetState hands back for one pad: whether the native XInput call found it.
	public struct GamePadState
	{
		// The native buffer that XInput fills, field for field as its XINPUT_STATE: a packet
		// number, then the pad's XINPUT_GAMEPAD. GamePad sizes the buffer by it and copies it out.
		[StructLayout(LayoutKind.Sequential)]
		internal struct RawState
		{
			public uint dwPacketNumber;
			public Pad Gamepad;

			[StructLayout(LayoutKind.Sequential)]
			public struct Pad
			{
				public ushort wButtons;
				public byte bLeftTrigger;
				public byte bRightTrigger;
				public short sThumbLX;
				public short sThumbLY;
				public short sThumbRX;
				public short sThumbRY;
			}
		}

		bool found;

		internal GamePadState(bool found, RawState state)
		{
			this.found = found;
		}

		public bool IsConnected
		{
			get { return found; }
		}
	}
}
