namespace MathLib
{
    /// <summary>
    /// Type codes kept in cShape.iShape_type. MyExtensions compares them with the numbers 2, 3
    /// and 7.
    /// </summary>
    public enum Shape_Type
    {
        LINE = 2,
        ARC = 3,
        CIRCLE = 4,
        POLYSHAPE = 7,
        VALARC = 8
    }
}
