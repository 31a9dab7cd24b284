/*
 * Contract for resetting, and for listening for a binding source on a device.
 */
namespace InControl
{
    public interface BindingSourceListener
    {
        void Reset();
        BindingSource Listen(BindingListenOptions listenOptions, InputDevice device);
    }
}
