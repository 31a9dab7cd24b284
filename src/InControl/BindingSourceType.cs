/*
 * Kinds of binding source: device, key, mouse, unknown device, or none.
 */
namespace InControl
{
    public enum BindingSourceType
    {
        None = 0,
        DeviceBindingSource = 1,
        KeyBindingSource = 2,
        MouseBindingSource = 3,
        UnknownDeviceBindingSource = 4,
    }
}
