/*
 * Value ranges an input can cover, from bounded intervals to infinite half-lines or everything.
 */
namespace InControl
{
    public enum InputRangeType
    {
        None = 0,
        MinusOneToOne = 1,
        ZeroToOne = 2,
        ZeroToMinusOne = 3,
        ZeroToNegativeInfinity = 4,
        ZeroToPositiveInfinity = 5,
        Everything = 6,
    }
}
