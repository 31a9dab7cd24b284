/*
 * Contract for reading a float value and a bool state from a device.
 */
namespace InControl
{
    public interface InputControlSource
    {
        float GetValue(InputDevice inputDevice);
        bool GetState(InputDevice inputDevice);
    }
}
