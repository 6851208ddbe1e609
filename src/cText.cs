namespace MathLib
{
    /// <summary>
    /// A line of text centred at pS, running along oAzS. Its width, dLen, is the number of
    /// characters times the font height.
    /// </summary>
    public class cText : cShape
    {
        #region properties
        private int _iPrecision = 3;
        public int iPrecision //decimals of a number shown in the text
        {
            get { return _iPrecision; }
            set { _iPrecision = value; }
        }

        private double _dFontHeight = 1;
        public double dFontHeight
        {
            get { return _dFontHeight; }
            set { _dFontHeight = value; }
        }
        #endregion

        #region constructors
        public cText()
        {
            sText = "";
            pS = new cPoint();
            oAzS = new cAzimuth();
        }
        public cText(string text, cPoint centre, double fontHeight)
        {
            sText = text;
            pS = centre;
            dFontHeight = fontHeight;
            oAzS = new cAzimuth();
            Update();
        }
        #endregion

        #region functions
        public override void Update()
        {
            dLen = sText.Length * dFontHeight;
        }
        public override cShape Clone()
        {
            cText tNew = new cText(sText, pS.Clone(), dFontHeight);
            tNew.iPrecision = iPrecision;
            tNew.oAzS = oAzS.Clone();
            CopyAttributesTo(tNew);
            return tNew;
        }
        /// <summary>
        /// Turns the text by az about the centre given.
        /// </summary>
        public void Rotate(cPoint centre, cAzimuth az)
        {
            double dX = pS.dX - centre.dX;
            double dY = pS.dY - centre.dY;
            pS = new cPoint(centre.dX + dX * az.Cos - dY * az.Sin, centre.dY + dX * az.Sin + dY * az.Cos, pS.dZ);
            oAzS = oAzS + az;
        }
        #endregion
    }
}
