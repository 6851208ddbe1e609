namespace MathLib
{
    /// <summary>
    /// Type codes kept in cShape.iShape_type.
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
