using System.Collections.Generic;

namespace MathLib
{
    /// <summary>
    /// A clothoid, held as the chain of parts in oPolyshape.
    /// </summary>
    public class cClothoid : cShape
    {
        private cPolyShape _oPolyshape = new cPolyShape();
        public cPolyShape oPolyshape
        {
            get { return _oPolyshape; }
            set { _oPolyshape = value; }
        }

        public override List<strIntersectionNode> IntersectionWith(cShape shp, bool SinglePointFlag)
        {
            return oPolyshape.IntersectionWith(shp, SinglePointFlag);
        }
    }
}
