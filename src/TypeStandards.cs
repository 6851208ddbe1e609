namespace MathLib
{
    /// <summary>
    /// Type codes of the annotation shapes, kept apart from the geometric codes of Shape_Type.
    /// </summary>
    public static class TypeStandards
    {
        public enum ShapeType
        {
            Dim = 20
        }
    }
}
