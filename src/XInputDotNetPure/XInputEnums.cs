/*
 * Button states and four controller slots, numbered from zero.
 */
namespace XInputDotNetPure
{
    public enum ButtonState
    {
        Pressed = 0,
        Released = 1,
    }

    public enum PlayerIndex
    {
        One = 0,
        Two = 1,
        Three = 2,
        Four = 3,
    }
}
