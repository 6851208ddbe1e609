using System;
using System.Collections.Generic;
using System.Linq;

namespace MathLib
{
    /// <summary>
    /// A linear dimension between pS and pE: it builds a base poly shape, then fills oShapeList
    /// with text, two arrow tails and two extension lines.
    /// </summary>
    public class cDimension : cShape
    {
        #region properties
        private string _sName;
        public string sName
        {
            get { return _sName; }
            set { _sName = value; }
        }

        private cShape _alignment = new cShape();
        public cShape alignment //alignment is the most important property of dimensions. Dimension created along this shape and offsets (if available) based on it.
        {
            get { return _alignment; }
            set { _alignment = value; }
        }

        private string _sTextOverride = "";
        public string sTextOverride
        {
            get { return _sTextOverride; }
            set { _sTextOverride = value; }
        }

        private cText _oText = new cText();
        public cText oText
        {
            get { return _oText; }
            set { _oText = value; }
        }

        private string _sPrefix = "";
        public string sPrefix
        {
            get { return _sPrefix; }
            set { _sPrefix = value; }
        }

        private string _sSuffix = "";
        public string sSuffix
        {
            get { return _sSuffix; }
            set { _sSuffix = value; }
        }

        private List<cShape> _oShapeList = new List<cShape>();
        public List<cShape> oShapeList
        {
            get { return _oShapeList; }
            set { _oShapeList = value; }
        }

        private double _dVerOffsetTextDist = 0; //Offset of text from the Dim line
        public double dVerOffsetTextDist
        {
            get { return _dVerOffsetTextDist; }
            set { _dVerOffsetTextDist = value; }
        }

        private double _dHorOffsetTextDist = 0; //Offset of text from center of dim line
        public double dHorOffsetTextDist
        {
            get { return _dHorOffsetTextDist; }
            set { _dHorOffsetTextDist = value; }
        }

        private cPolyShape _basePolyShape = new cPolyShape();
        public cPolyShape basePolyShape //This is the longest shape
        {
            get { return _basePolyShape; }
            set { _basePolyShape = value; }
        }

        private string _sDimStyle = "";
        public string sDimStyle //3dmax disorganized autocad dim styles into a number of paramaters. This summarises it.
        {
            get { return _sDimStyle; }
            set { _sDimStyle = value; }
        }

        private double _dArrowSize = 0.1;
        public double dArrowSize //in meters
        {
            get { return _dArrowSize; }
            set { _dArrowSize = value; }
        }

        private double _dDimexe = 0; //Dim extension line extension
        public double dDimexe
        {
            get { return _dDimexe; }
            set { _dDimexe = value; }
        }

        private double _dDimexo = 0.05; //Dim extension line distance from the object
        public double dDimexo
        {
            get { return _dDimexo; }
            set { _dDimexo = value; }
        }

        private double _dDimgap = 0.02; //Text gap from the dim line
        public double dDimgap
        {
            get { return _dDimgap; }
            set { _dDimgap = value; }
        }
        private bool _bAngularDim = false;
        public bool bAngularDim
        {
            get { return _bAngularDim; }
            set { _bAngularDim = value; }
        }

        private cLine _xLine1 = new cLine();
        public cLine xLine1
        {
            get { return _xLine1; }
            set { _xLine1 = value; }
        }

        private cLine _xLine2 = new cLine();
        public cLine xLine2
        {
            get { return _xLine2; }
            set { _xLine2 = value; }
        }

        private cPoint _arcPoint = new cPoint();
        public cPoint arcPoint
        {
            get { return _arcPoint; }
            set { _arcPoint = value; }
        }

        #endregion
        #region constructor

        public cDimension()
        {
            iShape_type = (int)TypeStandards.ShapeType.Dim;
        }
        public cDimension(cPoint p1, cPoint p2)
        {
            iShape_type = (int)TypeStandards.ShapeType.Dim;
            // A null alignment makes CreateBasePolyShape fall back to a straight line from pS to
            // pE.
            alignment = null;
            pS = p1.Clone();
            pE = p2.Clone();
            BasicCalc();
        }
        public cDimension(cPoint p1, cPoint p2, string Prefix, double VerOffsetTextDist)
        {
            iShape_type = (int)TypeStandards.ShapeType.Dim;
            alignment = null;
            pS = p1.Clone();
            pE = p2.Clone();

            sPrefix = Prefix;
            dVerOffsetTextDist = VerOffsetTextDist;
            BasicCalc();
        }

        public cDimension(cPoint p1, cPoint p2, string Prefix, string sSuffix, int textPrecision)
        {
            iShape_type = (int)TypeStandards.ShapeType.Dim;
            alignment = null;
            pS = p1.Clone();
            pE = p2.Clone();
            sPrefix = Prefix;
            this.sSuffix = sSuffix;
            dVerOffsetTextDist = 0;
            oText.iPrecision = textPrecision;
            BasicCalc();
        }
        public cDimension(cPoint p1, cPoint p2, cPolyShape myAlignment,  double VerOffsetTextDist)
        {
            pS = p1.Clone();
            pE = p2.Clone();
            dVerOffsetTextDist = VerOffsetTextDist;
            alignment = myAlignment;
            BasicCalc();
        }

        /// <summary>
        /// Angular form: it stores the two lines and arc point but runs no BasicCalc, so oShapeList
        /// stays empty and dLen stays unset.
        /// </summary>
        public cDimension(cLine tempLine1, cLine tempLine2, cPoint tempArcPoint, string tempPrefix)
        {
            xLine1 = tempLine1.Clone() as cLine;
            xLine2 = tempLine2.Clone() as cLine;
            arcPoint = tempArcPoint.Clone();
            bAngularDim = true;
            sPrefix = tempPrefix;
        }

        private void BasicCalc()
        {
            iShape_type = (int)TypeStandards.ShapeType.Dim;
            // The base poly shape must exist before Compose, because Compose offsets it and reads
            // dLen from it.
            CreateBasePolyShape();
            Compose();

            cLine l = new cLine(this.pS, this.pE);
            pMid = l.pMid;
        }
        public override void Update()
        {
            BasicCalc();
        }

        public virtual void CreateBasePolyShape()
        {
            // The alignment is only used when it contains both points; it is then trimmed or
            // extended in place, so the caller's shape changes. Each call starts a new base poly
            // shape.
            basePolyShape = new cPolyShape();
            if (alignment != null && alignment.Contains(pS) && alignment.Contains(pE))
            {
                alignment.TrimOrExtend(pS, pE);
                if (alignment is cPolyShape) basePolyShape = alignment as cPolyShape;
                else basePolyShape.oShapeList.Add(alignment);
            }
            else
            {
                alignment = new cLine(pS, pE);
                basePolyShape.oShapeList.Add(alignment);
            }
            basePolyShape.Update();
            dLen = basePolyShape.dLen;
        }

        private void Compose()
        { //Compose model and annotation lines based on the basePolyShape and calculate arrow and text vertical offset vlaues

            cShape tailLeftLine;
            cShape tailRightLine;
            cPolyShape PolyShapeToOffset;
            string TextToShow;
            oShapeList = new List<cShape>();

            // A positive offset moves the dimension line to the left, a negative one to the right;
            // zero uses an unshifted clone.
            if (dVerOffsetTextDist != 0) PolyShapeToOffset = basePolyShape.Offset(dVerOffsetTextDist);
            else PolyShapeToOffset = basePolyShape.Clone() as cPolyShape;

            // A precision of -1 or less switches to the override text even when it is empty.
            if (sTextOverride == "" && oText.iPrecision > -1) TextToShow = Math.Round(dLen, oText.iPrecision).ToString();
            else TextToShow = sTextOverride;

            //calculate centre of text
            cPoint CentreAlignPoint;
            // Both branches give the same point: the text centre is dHorOffsetTextDist past the
            // middle, e.g. length 10 with offset 2 puts it at 7.
            if (Math.Abs(dHorOffsetTextDist) < (PolyShapeToOffset.dLen / 2))
            { //small text offset than the half of the alignment length. Then measure it from the end of the alignment shape
                CentreAlignPoint = PolyShapeToOffset.GetPoint(dHorOffsetTextDist + PolyShapeToOffset.dLen / 2);
            }
            else
            { //large text offset measure the text pos from the centre of the alignment shape so that it won't have a constant distance from the centre
                CentreAlignPoint = PolyShapeToOffset.GetPoint(dHorOffsetTextDist + PolyShapeToOffset.dLen / 2);
            }

            //create text
            int OldPrecision = oText.iPrecision;
            oText = new cText(sPrefix + TextToShow + sSuffix, CentreAlignPoint, oText.dFontHeight); //it resets the precision to 3. Then just reset it
            oText.iPrecision = OldPrecision;

            // When the text is longer than the measured length, the arrow tails are drawn outside
            // the ends, one font height long, and the text moves half a font height past the right
            // tail.
            if (oText.dLen > dLen)
            { //flip the arrows because the text is wider than the shape
                tailLeftLine = new cLine(basePolyShape.pS.CalcPolarCoords(PolyShapeToOffset.oAzS + Math.Sign(dVerOffsetTextDist) * Math.PI / 2.0, Math.Abs(dVerOffsetTextDist)), PolyShapeToOffset.oAzS.Reverse(), oText.dFontHeight);
                tailRightLine = new cLine(basePolyShape.pE.CalcPolarCoords(PolyShapeToOffset.oAzE + Math.Sign(dVerOffsetTextDist) * Math.PI / 2.0, Math.Abs(dVerOffsetTextDist)), PolyShapeToOffset.oAzE, oText.dFontHeight);
                oText.pS.MoveTo(oText.pS, tailRightLine.pE.CalcPolarCoords(PolyShapeToOffset.oAzE, 0.5 * oText.dFontHeight));
            }
            else
            { //Just break the shape at the arrow points
                if (Math.Abs(dHorOffsetTextDist) < (PolyShapeToOffset.dLen / 2))
                { //Small text offset
                    // The offset line is cut at 0.75 of the text length on each side of the text
                    // centre, which leaves a gap for the text. It is reversed for the second cut so
                    // FirstOrDefault returns the piece from the other end, then turned back.
                    tailLeftLine = PolyShapeToOffset.Break(PolyShapeToOffset.GetPoint(PolyShapeToOffset.dLen / 2 + dHorOffsetTextDist - (0.75) * oText.dLen)).FirstOrDefault();
                    PolyShapeToOffset.Reverse();
                    tailRightLine = PolyShapeToOffset.Break(PolyShapeToOffset.GetPoint(PolyShapeToOffset.dLen / 2 - dHorOffsetTextDist - (0.75) * oText.dLen)).FirstOrDefault();
                    PolyShapeToOffset.Reverse();
                }
                else
                { //large text offset: don't break
                    // With the text past half the length, the whole line is kept and a leader runs
                    // from the nearer end out to the text; e.g. length 10 with offset 8 gives a
                    // leader of 3.
                    tailLeftLine = PolyShapeToOffset;
                    if (dHorOffsetTextDist > 0) tailRightLine = new cLine(PolyShapeToOffset.pE, PolyShapeToOffset.oAzE, dHorOffsetTextDist - PolyShapeToOffset.dLen / 2);
                    else tailRightLine = new cLine(PolyShapeToOffset.pS, PolyShapeToOffset.oAzS + Math.PI, Math.Abs(dHorOffsetTextDist) - PolyShapeToOffset.dLen / 2);
                }
            }

            oText.Update();
            oShapeList.Add(oText);
            oShapeList.Add(tailLeftLine);
            oShapeList.Add(tailRightLine);

            //These lines connect the ends of the two lines on two ends
            cLine extensionLine1;
            cLine extensionLine2;
            // Each extension line runs one font height past the offset line on the far side and
            // one font height past the measured point on the near side; with a negative offset the
            // dimension line lies on the right, so the two sides swap.
            if (dVerOffsetTextDist > 0)
            {
                extensionLine1 = new cLine(basePolyShape.pS.CalcPolarCoords(PolyShapeToOffset.oAzS + Math.PI / 2, oText.dFontHeight + dVerOffsetTextDist),
                                           this.pS.CalcPolarCoords(PolyShapeToOffset.oAzS + 3.0 * Math.PI / 2.0, oText.dFontHeight));
                extensionLine2 = new cLine(basePolyShape.pE.CalcPolarCoords(PolyShapeToOffset.oAzE + Math.PI / 2, oText.dFontHeight + dVerOffsetTextDist),
                                           this.pE.CalcPolarCoords(PolyShapeToOffset.oAzE + 3.0 * Math.PI / 2.0, oText.dFontHeight));
            }
            else
            { //there is offset in the other direction
                extensionLine1 = new cLine(basePolyShape.pS.CalcPolarCoords(PolyShapeToOffset.oAzS + Math.PI / 2, oText.dFontHeight),
                                           this.pS.CalcPolarCoords(PolyShapeToOffset.oAzS + 3.0 * Math.PI / 2.0, oText.dFontHeight + Math.Abs(dVerOffsetTextDist)));
                extensionLine2 = new cLine(basePolyShape.pE.CalcPolarCoords(PolyShapeToOffset.oAzE + Math.PI / 2, oText.dFontHeight),
                                           this.pE.CalcPolarCoords(PolyShapeToOffset.oAzE + 3.0 * Math.PI / 2.0, oText.dFontHeight + Math.Abs(dVerOffsetTextDist)));
            }
            oShapeList.Add(extensionLine1);
            oShapeList.Add(extensionLine2);
        }

        public override cShape Clone()
        {
            cDimension newDim = new cDimension();
            newDim.sName = this.sName;
            newDim.pS = this.pS?.Clone();
            newDim.pE = this.pE?.Clone();
            // Throws when alignment is null; constructors that take two points set it to a new
            // line in CreateBasePolyShape, so it is only null if that step never ran.
            newDim.alignment = alignment.Clone();
            newDim.sTextOverride = this.sTextOverride;
            newDim.oText = this.oText.Clone() as cText;
            newDim.dLen = dLen;
            newDim.sPrefix = this.sPrefix;
            newDim.sSuffix = this.sSuffix;
            newDim.oShapeList = new List<cShape>();
            this.oShapeList.ForEach(shp => newDim.oShapeList.Add(shp.Clone()));
            newDim.dVerOffsetTextDist = this.dVerOffsetTextDist;
            newDim.dHorOffsetTextDist = this.dHorOffsetTextDist;
            newDim.bAngularDim = this.bAngularDim;
            if (bAngularDim)
            {
                newDim.xLine1 = this.xLine1.Clone() as cLine;
                newDim.xLine2 = this.xLine2.Clone() as cLine;
                newDim.arcPoint = this.arcPoint.Clone();
            }
            newDim.basePolyShape = this.basePolyShape.Clone() as cPolyShape;
            newDim.sDimStyle = this.sDimStyle;
            newDim.dArrowSize = this.dArrowSize;
            newDim.dDimexe = this.dDimexe;
            newDim.dDimexo = this.dDimexo;
            newDim.dDimgap = this.dDimgap;
            return newDim;
        }
        public void MoveText(double offsetDist)
        {
            MoveText(offsetDist, 0);
        }
        /// <summary>
        /// Rebuilds only the annotation parts; the base poly shape and length are kept.
        /// </summary>
        public void MoveText(double verOffsetDist,  double horOffsetDist)
        {
            dVerOffsetTextDist = verOffsetDist;
            dHorOffsetTextDist = horOffsetDist;
            Compose();
        }
        #endregion

        public override cShape CopyTo(double dist, cAzimuth myAz)
        { //copy shape to new coordinates based on distance and direction from the origin
            // The copy is rebuilt from the moved points, so it takes a fresh straight alignment
            // and a default horizontal text offset and precision; only the listed style fields
            // carry over.
            cDimension newDimension = new cDimension(pS.CalcPolarCoords(myAz, dist), pE.CalcPolarCoords(myAz, dist));
            newDimension.dVerOffsetTextDist = this.dVerOffsetTextDist;
            newDimension.sTextOverride = this.sTextOverride;
            newDimension.sText = this.sText;
            newDimension.sPrefix = this.sPrefix;
            newDimension.sSuffix = this.sSuffix;
            newDimension.oColor = this.oColor;
            newDimension.oLinetype = this.oLinetype;
            newDimension.iID = this.iID;
            newDimension.sZone = this.sZone;
            newDimension.dDimexe = this.dDimexe;
            newDimension.dDimexo = this.dDimexo;
            newDimension.dDimgap = this.dDimgap;
            newDimension.sDimStyle = this.sDimStyle;
            return newDimension;
        }
        public override cShape CopyTo(double distX, double distY)
        { //copy shape to new coordinates based on distance and direction from the origin
            cDimension newDimension = new cDimension(pS.CalcPolarCoords(distX, distY), pE.CalcPolarCoords(distX, distY));
            newDimension.dVerOffsetTextDist = this.dVerOffsetTextDist;
            newDimension.sTextOverride = this.sTextOverride;
            newDimension.sText = this.sText;
            newDimension.sPrefix = this.sPrefix;
            newDimension.sSuffix = this.sSuffix;
            newDimension.oColor = this.oColor;
            newDimension.oLinetype = this.oLinetype;
            newDimension.iID = this.iID;
            newDimension.sZone = this.sZone;
            newDimension.dDimexe = this.dDimexe;
            newDimension.dDimexo = this.dDimexo;
            newDimension.dDimgap = this.dDimgap;
            newDimension.sDimStyle = this.sDimStyle;
            return newDimension;
        }

        public override void MoveTo(double dist, cAzimuth directionAz)
        { //move the whole xObject to coordinates distX, distY from origin
            // Dropping the alignment makes Update rebuild a straight line between the moved
            // points, because the old alignment no longer passes through them.
            alignment = null;
            pS = pS.CalcPolarCoords(directionAz, dist);
            pE = pE.CalcPolarCoords(directionAz, dist);
            Update();
        }
        public override void MoveTo(double distX, double distY)
        { //move the whole xObject to coordinates distX, distY from origin
            alignment = null;
            pS.MoveTo(distX, distY);
            pE.MoveTo(distX, distY);
            Update();
        }
    }

    /// <summary>
    /// A dimension that follows its alignment shape (polyline or curve) instead of a straight line,
    /// with the text turned to the local direction.
    /// </summary>
    public class cAlongDimension : cDimension
    {
        #region additional properties
        private bool _bTextFit = true;
        public bool bTextFit //should we align text horizontally or not
        {
            get { return _bTextFit; }
            set { _bTextFit = value; }
        }
        #endregion
        #region constructor
        public cAlongDimension()
        {
            iShape_type = (int)TypeStandards.ShapeType.Dim;
        }
        public cAlongDimension(cPoint p1, cPoint p2)
        {
            iShape_type = (int)TypeStandards.ShapeType.Dim;
            alignment = null;
            pS = p1.Clone();
            pE = p2.Clone();
            BasicCalc();
        }
        public cAlongDimension(cPoint p1, cPoint p2, string Prefix, double VerOffsetTextDist)
        {
            iShape_type = (int)TypeStandards.ShapeType.Dim;
            alignment = null;
            pS = p1.Clone();
            pE = p2.Clone();
            sPrefix = Prefix;
            dVerOffsetTextDist = VerOffsetTextDist;
            BasicCalc();
        }
        public cAlongDimension(cPoint p1, cPoint p2, cShape myAlignment)
        {
            alignment = myAlignment;
            pS = p1.Clone();
            pE = p2.Clone();
            BasicCalc();
        }
        public cAlongDimension(cPoint p1, cPoint p2, cShape myAlignment, double VerOffsetTextDist)
        {
            alignment = myAlignment;
            pS = p1.Clone();
            pE = p2.Clone();
            dVerOffsetTextDist = VerOffsetTextDist;
            oText.iPrecision = 3;
            oText.dFontHeight = 1;
            BasicCalc();
        }
        public cAlongDimension(cPoint p1, cPoint p2, cShape myAlignment, double VerOffsetTextDist, string dimStyle)
        {
            alignment = myAlignment;
            pS = p1.Clone();
            pE = p2.Clone();
            dVerOffsetTextDist = VerOffsetTextDist;
            oText.iPrecision = 3;
            oText.dFontHeight = 1;
            this.sDimStyle = dimStyle;
            BasicCalc();
        }

        private void BasicCalc()
        {
            iShape_type = (int)TypeStandards.ShapeType.Dim;
            CreateBasePolyShape();
            Compose();
        }
        public override void Update()
        {
            BasicCalc();
        }

        public override void CreateBasePolyShape()
        {
            basePolyShape = new cPolyShape();
            if (alignment != null)
            { //we just need to break it
                cShape BrokenShape = alignment.Clone();
                // The trim works on a clone, so the caller's alignment is left as it was.
                BrokenShape.TrimOrExtend(pS, pE, false);
                if (BrokenShape is cPolyShape) basePolyShape = BrokenShape as cPolyShape;
                else basePolyShape.oShapeList.Add(BrokenShape);
            }
            else
            {
                alignment = new cLine(pS, pE);
                basePolyShape.oShapeList.Add(alignment);
                basePolyShape.Update();
            }
            // A shape added without Update has zero length, so it is updated here before the
            // length is read.
            if (basePolyShape.dLen == 0) basePolyShape.Update();
            dLen = basePolyShape.dLen;
        }

        private void Compose()
        { //Compose model and annotation lines based on the basePolyShape and calculate arrow and text vertical offset vlaues

            string TextToShow;
            cLine extensionLine1, extensionLine2;
            cShape PolyShapeToOffset;
            oShapeList = new List<cShape>();

            // The offset distance is always positive and the sign picks the side: a left normal
            // for positive, the opposite side for negative.
            if (dVerOffsetTextDist != 0) PolyShapeToOffset = basePolyShape.Offset(Math.Abs(dVerOffsetTextDist), Math.Abs(dVerOffsetTextDist), Math.Sign(dVerOffsetTextDist) * new cAzimuth(Math.PI / 2.0), Math.Sign(dVerOffsetTextDist) * new cAzimuth(Math.PI / 2.0), true, 1);
            else PolyShapeToOffset = basePolyShape.Clone();

            // Nothing is composed for a null or zero-length offset shape, so oShapeList stays
            // empty.
            if (!PolyShapeToOffset.IsNull() && PolyShapeToOffset.dLen > 0)
            {
                if (sTextOverride == "" && oText.iPrecision > -1) TextToShow = Math.Round(dLen, oText.iPrecision).ToString();
                else TextToShow = sTextOverride;

                //calculate centre of text
                cPoint CentreAlignPoint;
                if (Math.Abs(dHorOffsetTextDist) < (PolyShapeToOffset.dLen / 2))
                { //small text offset than the half of the alignment length. Then measure it from the end of the alignment shape
                    CentreAlignPoint = PolyShapeToOffset.GetPoint(dHorOffsetTextDist + PolyShapeToOffset.dLen / 2);
                }
                else
                { //large text offset measure the text pos from the centre of the alignment shape so that it won't have a constant distance from the centre
                    CentreAlignPoint = PolyShapeToOffset.GetPoint(dHorOffsetTextDist + PolyShapeToOffset.dLen / 2);
                }

                oText = new cText(sPrefix + TextToShow + sSuffix, CentreAlignPoint, oText.dFontHeight);
                oText.Rotate(oText.pS, PolyShapeToOffset.GetAzimuth(CentreAlignPoint));
                // Text pointing between 90 and 270 degrees is turned half a circle so it never
                // reads upside down.
                if ((oText.oAzS > Math.PI / 2) && (oText.oAzS < (3.0*Math.PI) / 2)) oText.oAzS = oText.oAzS - Math.PI;
                oShapeList.Add(oText);
                oShapeList.Add(PolyShapeToOffset);

                // Extension lines join each measured end straight to the matching end of the
                // offset shape, with no gap or overshoot.
                extensionLine1 = new cLine(basePolyShape.pS, PolyShapeToOffset.pS);
                extensionLine2 = new cLine(basePolyShape.pE, PolyShapeToOffset.pE);
                oShapeList.Add(extensionLine1);
                oShapeList.Add(extensionLine2);
            }
        }

        public override cShape Clone()
        {
            cAlongDimension newDim = new cAlongDimension();
            newDim.sName = this.sName;
            newDim.pS = this.pS.Clone();
            newDim.pE = this.pE.Clone();
            // Throws when alignment is null, the same as cDimension.Clone.
            newDim.alignment = alignment.Clone();
            newDim.sTextOverride = this.sTextOverride;
            newDim.oText = this.oText.Clone() as cText;
            newDim.dLen = dLen;
            newDim.sPrefix = this.sPrefix;
            newDim.sSuffix = this.sSuffix;
            newDim.oShapeList = new List<cShape>();
            this.oShapeList.ForEach(shp => newDim.oShapeList.Add(shp.Clone()));
            newDim.dVerOffsetTextDist = this.dVerOffsetTextDist;
            newDim.dHorOffsetTextDist = this.dHorOffsetTextDist;
            newDim.basePolyShape = this.basePolyShape.Clone() as cPolyShape;
            newDim.sDimStyle = this.sDimStyle;
            newDim.dArrowSize = this.dArrowSize;
            newDim.dDimexe = this.dDimexe;
            newDim.dDimexo = this.dDimexo;
            newDim.dDimgap = this.dDimgap;
            return newDim;
        }
        public void MoveText(double offsetDist)
        {
            MoveText(offsetDist, 0);
        }
        public void MoveText(double verOffsetDist, double horOffsetDist)
        {
            dVerOffsetTextDist = verOffsetDist;
            dHorOffsetTextDist = horOffsetDist;
            Compose();
        }

        #endregion
    }

}
