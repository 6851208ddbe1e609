/*
 * Records one intersection point together with the two shapes involved and a flag for each shape.
 */
namespace MathLib
{
    public struct strIntersectionNode
    {
        public cPoint intersectionPoint;
        public cShape shapeA;
        public bool onShapeAFlag;
        public cShape shapeB;
        public bool onShapeBFlag;

        /// <summary>
        /// Leaves both shapes null and both flags false when only the point is known.
        /// </summary>
        public strIntersectionNode(cPoint interP)
        {
            intersectionPoint = interP;
            shapeA = null;
            onShapeAFlag = false;
            shapeB = null;
            onShapeBFlag = false;
        }

        public strIntersectionNode(cPoint interP, cShape shape1, bool onShape1flag, cShape shape2, bool onShape2flag)
        {
            intersectionPoint = interP;
            shapeA = shape1;
            onShapeAFlag = onShape1flag;
            shapeB = shape2;
            onShapeBFlag = onShape2flag;
        }
    }
}
