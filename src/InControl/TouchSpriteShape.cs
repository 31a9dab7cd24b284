/*
 * Shape choices for a touch sprite: oval or rectangle.
 */
namespace InControl
{
    public enum TouchSpriteShape
    {
        Oval = 0,
        Rectangle = 1,
    }
}
