/*
 * Line kinds; LINE_NONE is 0, so it is the default value.
 */
namespace MilaLin
{
    public enum LineType
    {
        LINE_NONE = 0,
        LINE_2D = 1,
        LINE_3D = 2,
    }
}
