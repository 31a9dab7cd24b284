/*
 * Nine anchors on a three-by-three grid, numbered column by column from the left, top to bottom.
 */
namespace InControl
{
    public enum TouchControlAnchor
    {
        TopLeft = 0,
        CenterLeft = 1,
        BottomLeft = 2,
        TopCenter = 3,
        Center = 4,
        BottomCenter = 5,
        TopRight = 6,
        CenterRight = 7,
        BottomRight = 8,
    }
}
