namespace MathLib
{
    /// <summary>
    /// A transition curve, held as the chain of parts in oPolyshape.
    /// </summary>
    public class cTransitionCurve : cShape
    {
        private cPolyShape _oPolyshape = new cPolyShape();
        public cPolyShape oPolyshape
        {
            get { return _oPolyshape; }
            set { _oPolyshape = value; }
        }
    }
}
