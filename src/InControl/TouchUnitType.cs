/*
 * Measurement units for touch controls: percent or pixels.
 */
namespace InControl
{
    public enum TouchUnitType
    {
        Percent = 0,
        Pixels = 1,
    }
}
