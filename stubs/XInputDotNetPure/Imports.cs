// Stand-in for XInputDotNetPure's native imports (the XInputInterface library and an XInput pad are
// devices, not here): no pad is connected, as XInput reports when none is plugged in.
using System;
using System.Runtime.InteropServices;

namespace XInputDotNetPure
{
    public static class Imports
    {
        const uint ErrorDeviceNotConnected = 1167;
        const int StateSize = 16; // XINPUT_STATE: packet number (4 bytes) and XINPUT_GAMEPAD (12 bytes)

        public static uint XInputGamePadGetState(uint playerIndex, IntPtr state)
        {
            Marshal.Copy(new byte[StateSize], 0, state, StateSize);
            return ErrorDeviceNotConnected;
        }

        public static void XInputGamePadSetState(uint playerIndex, float leftMotor, float rightMotor) { }
    }
}
