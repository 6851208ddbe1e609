/*
 * Geometry helpers on lists of shapes and points: pairwise minimum distance, nearest projection,
 * duplicate removal, merging of short or collinear pieces, ordering of scattered points, and line
 * and circle fits, plus number-to-words and ordinal text and peak and standard-deviation helpers
 * for plain numbers. The shape methods hand the geometry to the shapes' own MinDistTo,
 * ProjectionOf, IsEqual and Reverse, and equality always goes through IsEqual, not reference
 * identity. MergeSmallShapes and MergeShapes both call RemoveDublicates first, so they work on a
 * list whose entries are all distinct under IsEqual. No state is shared between calls; each method
 * builds and returns new lists.
 */
using System;
using System.Linq;
using System.Management;
using System.Timers;
using System.Collections.Generic;
using System.Data;

namespace MathLib
{
    public static class MyExtensions
    {
        /// <summary>
        /// Tries every pair of a shape from this list and a shape from shpListB, so the cost is the
        /// product of the two counts. The best line starts with infinite length, so if either list
        /// is empty or every pair reports a negative length, a line of length +∞ is returned.
        /// </summary>
        public static cLine MinDistTo(this List<cShape> shpList, List<cShape> shpListB)
        {
            cLine TheLine = new cLine();
            TheLine.dLen = double.PositiveInfinity;
            foreach (cShape sh in shpList)
            {
                foreach (cShape shB in shpListB)
                {
                    cLine newLine = sh.MinDistTo(shB);
                    // A negative length is taken to mean that no distance was found for this pair,
                    // so the pair is skipped; only a strictly shorter line replaces the current
                    // best, so on ties the first pair found wins.
                    if ((newLine.dLen >= 0) && (newLine.dLen < TheLine.dLen))
                        TheLine.Update(newLine);
                }
            }
            return TheLine;
        }

        /// <summary>
        /// Returns true when at least one shape gives a projection, and then projectionPoint is the
        /// projection closest to pSrc. When none does, projectionPoint is still set from the shape
        /// nearest to pSrc, but false is returned. An empty list leaves projectionPoint unchanged
        /// and returns false.
        /// </summary>
        public static bool ProjectionOf(this List<cShape> shpList, cPoint pSrc, ref cPoint projectionPoint)
        {
            bool IsFound = false;
            List<cPoint> newList = new List<cPoint>();
            if (shpList.Any())
            {
                for (int i = 0; i < shpList.Count; i++)
                {
                    cShape shp = shpList[i];
                    // projectionPoint is reused as the output slot for each shape in turn; each
                    // successful result is stored in newList before the next shape writes to it.
                    if (shp.ProjectionOf(pSrc, ref projectionPoint))
                    {
                        newList.Add(projectionPoint);
                        IsFound = true;

                    }

                }
                if (IsFound)
                    projectionPoint = newList.OrderBy(pnt => pnt.GetDistanceTo(pSrc)).First();
                else
                {
                    // Fallback: the nearest shape is chosen by point-to-shape distance, and its
                    // projection result is not checked.
                    cShape shp = shpList.OrderBy(s => pSrc.GetDistanceTo(s)).First(); // Find the most close shape
                    shp.ProjectionOf(pSrc, ref projectionPoint);

                }
            }
            return IsFound;

        }
        /******************************************************************/
        /// Get the ordinal form of a number in words
        /******************************************************************/
        public static string ToOrdinal(this int number)
        {

            // Worked example: 21 gives "Twenty One" and then "Twenty First"; 20 gives "Twenty",
            // which ends in y, so it becomes "Twentieth"; 11 takes the default and becomes
            // "Eleventh"; 0 becomes "Zeroth".
            string Result = ConvertNumbertoWords(number);
            // The trailing backslash and space trim leaves the word form ending in its last word
            // for the suffix checks below. Twelve and the tens change their ending; all other
            // endings just get "th".
            Result = Result.TrimEnd('\\', ' ');
            if (Result.EndsWith("One"))
            {
                // EndsWith has just matched, so LastIndexOf finds that final word, and Remove cuts
                // the string from there before the ordinal form is added.
                Result = Result.Remove(Result.LastIndexOf("One"));
                Result += "First";
            }
            else if (Result.EndsWith("Two"))
            {
                Result = Result.Remove(Result.LastIndexOf("Two"));
                Result += "Second";
            }
            else if (Result.EndsWith("Three"))
            {
                Result = Result.Remove(Result.LastIndexOf("Three"));
                Result += "Third";
            }
            else if (Result.EndsWith("Five"))
            {
                Result = Result.Remove(Result.LastIndexOf("Five"));
                Result += "Fifth";
            }
            else if (Result.EndsWith("Eight"))
            {
                Result = Result.Remove(Result.LastIndexOf("Eight"));
                Result += "Eighth";
            }
            else if (Result.EndsWith("Nine"))
            {
                Result = Result.Remove(Result.LastIndexOf("Nine"));
                Result += "Ninth";
            }
            else if (Result.EndsWith("Twelve"))
            {
                Result = Result.Remove(Result.LastIndexOf("Twelve"));
                Result += "Twelfth";
            }
            else if (Result.EndsWith("y"))
            {
                // Only the tens (Twenty to Ninety) end in y among the word forms, so the y is
                // swapped for "ieth".
                Result = Result.Remove(Result.Length - 1);
                Result += "ieth";
            }
            else
            {
                Result += "th";

            }
            return Result;
        }

        /// <summary>
        /// Builds the words with the Indian grouping: lakhs (100000), thousands, hundreds, then a
        /// final part under 100 joined with "and". Each group count is itself spelled out by
        /// recursion. Example: 123456 gives "One Lakhs Twenty Three Thousand Four Hundred and Fifty
        /// Six". Counts of 100 lakhs or more recurse again, so 10000000 gives "One Hundred Lakhs".
        /// </summary>
        public static string ConvertNumbertoWords(long number)
        {
            if (number == 0)
                return "Zero";

            // Negatives are spelled as "minus" plus the absolute value. Math.Abs throws
            // OverflowException for long.MinValue.
            if (number < 0)
                return "minus " + ConvertNumbertoWords(Math.Abs(number));

            string words = "";
            if ((number / 100000) > 0)
            {
                words += ConvertNumbertoWords(number / 100000) + " Lakhs ";
                number %= 100000;
            }
            if ((number / 1000) > 0)
            {
                words += ConvertNumbertoWords(number / 1000) + " Thousand ";
                number %= 1000;
            }
            if ((number / 100) > 0)
            {
                words += ConvertNumbertoWords(number / 100) + " Hundred ";
                number %= 100;
            }
            if (number > 0)
            {
                // "and" is added only when a larger group came before, so 56 alone gives "Fifty
                // Six", not "and Fifty Six".
                if (words != "")
                    words += "and ";
                var unitsMap = new[] { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "Ten", "Eleven", "Twelve", "Thirteen", "Fourteen", "Fifteen", "Sixteen", "Seventeen", "Eighteen", "Nineteen" };
                var tensMap = new[] { "Zero", "Ten", "Twenty", "Thirty", "Forty", "Fifty", "Sixty", "Seventy", "Eighty", "Ninety" };

                // Below 20 the unit names are used directly. Above that the tens word comes first,
                // then the unit if it is not zero: 40 gives "Forty" and 47 gives "Forty Seven".
                if (number < 20)
                    words += unitsMap[number];
                else
                {
                    words += tensMap[number / 10];
                    if ((number % 10) > 0)
                        words += " " + unitsMap[number % 10];
                }
            }
            return words;
        }

        /******************************************************************/
        /// Calculate the Standard Deviation of a List<double>
        /******************************************************************/
        public static double CalculateStandardDeviation(this List<double> values)
        {

            // Population standard deviation: the squared deviations are divided by the count, not
            // count minus one. Example: {2, 4} has average 3 and sum of squares 2, so the result
            // is sqrt(2/2) = 1. A list with zero or one value returns 0.
            double ret = 0;
            int count = values.Count();
            if (count > 1)
            {
                //Compute the Average      
                double avg = values.Average();
                double sum = values.Sum(d => (d - avg) * (d - avg));
                ret = Math.Sqrt(sum / count);
            }
            return ret;
        }

        /// <summary>
        /// Algebraic least-squares circle fit in the XY plane; input dZ values are ignored. The
        /// returned point holds the centre in dX and dY, and dZ is reused to carry the mean
        /// distance of the points from that centre, that is, the fitted radius. Example: (1,0),
        /// (0,1), (-1,0), (0,-1) give S = t = 8 and Q = U = V = 0, so the centre is (0,0) and dZ =
        /// 1.
        /// </summary>
        public static cPoint FindBestCircleLeastSquares(this List<cPoint> asBuiltPointList)
        {

            double Xi = 0;
            double Xii = 0;
            double Yi = 0;
            double Yii = 0;
            double XiYi = 0;
            double XiYii = 0;
            double YiXii = 0;
            // Despite the names, this sum and the next collect only the cubes of x and of y; the
            // mixed x·y² and y·x² terms are summed separately in XiYii and YiXii.
            double XiiiPlusXiYii = 0;
            double YiiiPlusYiXii = 0;

            double res = 0;
            double S, Q, t, U, V;
            int nCount;
            cPoint Centre = new cPoint(0, 0, 0);
            nCount = asBuiltPointList.Count();

            /// Fit a Circle to point set

            foreach (cPoint pnt in asBuiltPointList)
            {
                Xii = Xii + Math.Pow(pnt.dX, 2);
                Yii = Yii + Math.Pow(pnt.dY, 2);
                Xi = Xi + pnt.dX;
                Yi = Yi + pnt.dY;
                XiYi = XiYi + pnt.dX * pnt.dY;
                XiYii = XiYii + pnt.dX * Math.Pow(pnt.dY, 2);
                YiXii = YiXii + pnt.dY * Math.Pow(pnt.dX, 2);
                XiiiPlusXiYii = XiiiPlusXiYii + Math.Pow(pnt.dX, 3);
                YiiiPlusYiXii = YiiiPlusYiXii + Math.Pow(pnt.dY, 3);
            }

            // S, Q and t are n times the second moments minus the squared first moments (n·Σx² −
            // (Σx)², and so on). U and V are half the matching third-order terms. They form the
            // 2×2 normal equations solved below by Cramer's rule.
            S = nCount * Xii - Math.Pow(Xi, 2);
            Q = nCount * XiYi - Xi * Yi;
            t = nCount * Yii - Math.Pow(Yi, 2);
            U = 0.5 * (nCount * XiYii - Xi * Yii + nCount * XiiiPlusXiYii - Xi * Xii);
            V = 0.5 * (nCount * YiXii - Yi * Xii + nCount * YiiiPlusYiXii - Yi * Yii);
            // The shared determinant S·t − Q² is zero when the points are collinear (or all the
            // same), and the double division then yields infinity or NaN instead of an exception.
            Centre.dX = (U * t - Q * V) / (S * t - Q * Q);
            Centre.dY = (S * V - Q * U) / (S * t - Q * Q);

            /// END Circle fitting   
            foreach (cPoint pnt in asBuiltPointList)
            {
                // Each point's distance from the centre is divided by n before it is added, so res
                // ends as the average radius.
                res += (Math.Sqrt(Math.Pow(pnt.dX - Centre.dX, 2) + Math.Pow(pnt.dY - Centre.dY, 2))) / nCount;
            }
            Centre.dZ = res;
            return Centre;

        }

        /// <summary>
        /// Fits y = a·x − b by least squares and returns a segment on that line, whose ends are the
        /// projections of the two extreme input points. The extreme points are taken along x or
        /// along y, whichever spread is larger. Example: (0,1), (1,3), (2,5) give a = 2 and b = −1,
        /// so the line is y = 2x + 1.
        /// </summary>
        public static cLine FindBestFitLine(this List<cPoint> asBuiltPointList)
        {
            Arrange3D(asBuiltPointList);
            int nCount = asBuiltPointList.Count;
            /// Linear Regression https://www.mathsisfun.com/data/least-squares-regression.html
            double avgX = asBuiltPointList.Average(point => point.dX);
            double avgY = asBuiltPointList.Average(point => point.dY);
            double xx = asBuiltPointList.Sum(point => point.dX * point.dX);
            double xy = asBuiltPointList.Sum(point => point.dX * point.dY);
            // The slope is the covariance of x and y over the variance of x, both written as
            // means. If every x is equal the denominator is zero, and a becomes infinite or NaN.
            double a = (xy / nCount - avgX * avgY) / (xx / nCount - avgX * avgX);
            // b is defined so that y = a·x − b passes through the mean point: a·avgX − b = avgY.
            double b = a * avgX - avgY;
            List<cPoint> projectionPts = new List<cPoint>();
            cPoint startPoint =new cPoint(), endPoint = new cPoint();
            // Each input point is replaced by the point on the regression line at the same x; dZ
            // is left at the default of a new cPoint.
            projectionPts.AddRange(asBuiltPointList.Select(p => new cPoint
            {
                dX = p.dX,
                dY = a * p.dX - b
            }).ToList());
            cLine linearRegressionLine = new cLine(projectionPts[0], projectionPts[projectionPts.Count - 1]);
            /// determine which axis has more variation    
            double differnceDx = asBuiltPointList.OrderBy(p => p.dX).First().dX - projectionPts.OrderBy(p => p.dX).Last().dX;
            double differnceDy = asBuiltPointList.OrderBy(p => p.dY).First().dY - projectionPts.OrderBy(p => p.dY).Last().dY;
            if (Math.Abs(differnceDx) > Math.Abs(differnceDy))
            {

                // Sorting by the chosen axis picks the two extreme input points; each is projected
                // onto the provisional regression line, giving the returned segment's ends.
                linearRegressionLine.ProjectionOf(asBuiltPointList.OrderBy(p => p.dX).First(), ref startPoint);
                linearRegressionLine.ProjectionOf(asBuiltPointList.OrderBy(p => p.dX).Last(), ref endPoint);
            }
            else
            {
                linearRegressionLine.ProjectionOf(asBuiltPointList.OrderBy(p => p.dY).First(), ref startPoint);
                linearRegressionLine.ProjectionOf(asBuiltPointList.OrderBy(p => p.dY).Last(), ref endPoint);
            }
            return new cLine(startPoint, endPoint);
        }

        /***************************************************************************/
        // find peaks (local max) in List
        /**************************************************************************/
        public static List<int> FindPeaks(this List<double> values, int rangeOfPeaks)
        {
            // A value is a peak when it equals the maximum of a window of rangeOfPeaks values. The
            // window starts halfRange before it, but is held at the list start for early indices.
            // Example with rangeOfPeaks 5: index 3 is checked against indices 1 to 5, and index 1
            // against 0 to 4. Equal values on a plateau are each reported.
            List<int> peakIndices = new List<int>();
            int halfRange = rangeOfPeaks / 2;

            for (int i = 0; i < values.Count; i++)
            {
                double value = values[i];

                // may misbehave a bit around the bounds of the array, but whatever
                IEnumerable<double> localRange = values;
                if (i > halfRange)
                    localRange = localRange.Skip(i - halfRange);
                // With rangeOfPeaks 0 the window is empty and Max throws
                // InvalidOperationException.
                localRange = localRange.Take(rangeOfPeaks);
                if (value == localRange.Max())
                    peakIndices.Add(i);
            }
            return peakIndices;
        }

        /// <summary>
        /// Keeps the first of each group of shapes that are equal under IsEqual and keeps their
        /// order; each shape is compared with all earlier ones, so the cost grows with the square
        /// of the count. Lists of zero or one shape are copied as they are.
        /// </summary>
        public static List<cShape> RemoveDublicates(this List<cShape> shpList)
        {
            List<cShape> nList = new List<cShape>();
            if (shpList.Count > 1)
            {
                for (int i = 0; i < shpList.Count; i++)
                {
                    bool IsEqual = false;
                    for (int j = 0; j < i; j++)
                    {

                        if (shpList[j].IsEqual(shpList[i]))
                        {
                            IsEqual = true;
                            break;
                        }
                    }
                    if (!IsEqual)
                        nList.Add(shpList[i]);
                }
            }
            else
                nList.AddRange(shpList);
            return nList;

        }
        /// <summary>
        /// Like RemoveDublicates, but a shape also counts as a repeat when an earlier shape equals
        /// its reversed form. The reversed copy comes from Clone, so the input shape itself is not
        /// changed.
        /// </summary>
        public static List<cShape> RemoveDublicatesOrReversed(this List<cShape> shpList)
        {
            List<cShape> nList = new List<cShape>();
            if (shpList.Count > 1)
            {
                for (int i = 0; i < shpList.Count; i++)
                {
                    bool IsDouble = false;
                    for (int j = 0; j < i; j++)
                    {
                        cShape sh = shpList[i];
                        cShape shReversed = shpList[i].Clone();
                        shReversed.Reverse();
                        if (shpList[j].IsEqual(sh) || shpList[j].IsEqual(shReversed))
                        {
                            IsDouble = true;
                            break;
                        }
                    }
                    if (!IsDouble)
                        nList.Add(shpList[i]);
                }
            }
            else
                nList.AddRange(shpList);
            return nList;

        }

        /******************************************************************/
        /// Merge the shapes
        /******************************************************************/
        public static List<cShape> MergeSmallShapes(this List<cShape> Shapes, double maxPartLength)
        {
            // After duplicates are removed, every shape no longer than maxPartLength plus the fuzz
            // distance is joined into a neighbouring poly shape. The neighbour's parts are
            // flattened into the new poly shape on the side where it lies, and the new poly shape
            // goes back in at the position of the first removed entry.
            List<cShape> ShapeList = new List<cShape>();
            Shapes = RemoveDublicates(Shapes);
            ShapeList.AddRange(Shapes);
            List<cShape> smallShapes = ShapeList.Where(sh => sh.dLen - maxPartLength <= cConstants.FuzzDistance).ToList();
            if (smallShapes.Any())
            {
                List<cShape> newShapeList;
                foreach (cShape shp in smallShapes)
                {
                    newShapeList = new List<cShape>();
                    // Indices are looked up afresh in the changing list. A small shape already
                    // swallowed by an earlier merge is not found (ind is −1), so none of the
                    // branches below runs.
                    int ind = ShapeList.FindIndex(sh => sh.IsEqual(shp));
                    // A small shape is merged only into neighbouring poly shapes, whose parts
                    // are flattened into the new polyshape. If neither neighbour is one,
                    // nothing changes.
                    if (ind > 0 && ind < ShapeList.Count - 1)
                    {
                        cShape prev = ShapeList[ind - 1];
                        cShape next = ShapeList[ind + 1];
                        // Example: [P1, s, P2] with s at index 1 becomes one poly shape made of
                        // P1's parts, s and P2's parts; ind drops to 0, so the new shape is
                        // inserted where P1 was.
                        if (prev.iShape_type == (int)Shape_Type.POLYSHAPE && next.iShape_type == (int)Shape_Type.POLYSHAPE)
                        {
                            newShapeList.AddRange(((cPolyShape)prev).oShapeList);
                            newShapeList.Add(shp);
                            newShapeList.AddRange(((cPolyShape)next).oShapeList);
                            ShapeList.RemoveAt(ShapeList.FindIndex(sh => sh.IsEqual(prev)));
                            ShapeList.RemoveAt(ShapeList.FindIndex(sh => sh.IsEqual(shp)));
                            ShapeList.RemoveAt(ShapeList.FindIndex(sh => sh.IsEqual(next)));
                            ind--;
                        }
                        else if (prev.iShape_type == (int)Shape_Type.POLYSHAPE)
                        {
                            newShapeList.AddRange(((cPolyShape)prev).oShapeList);
                            newShapeList.Add(shp);
                            ShapeList.RemoveAt(ShapeList.FindIndex(sh => sh.IsEqual(prev)));
                            ShapeList.RemoveAt(ShapeList.FindIndex(sh => sh.IsEqual(shp)));
                            ind--;
                        }
                        else if (next.iShape_type == (int)Shape_Type.POLYSHAPE)
                        {
                            // With only the next shape merged, the position of s is already the
                            // right insertion point, so ind is not changed.
                            newShapeList.Add(shp);
                            newShapeList.AddRange(((cPolyShape)next).oShapeList);
                            ShapeList.RemoveAt(ShapeList.FindIndex(sh => sh.IsEqual(shp)));
                            ShapeList.RemoveAt(ShapeList.FindIndex(sh => sh.IsEqual(next)));
                        }


                    }
                    else if (ind == 0 && ShapeList.Count > 1)
                    {
                        cShape next = ShapeList[ind + 1];
                        if (next.iShape_type == (int)Shape_Type.POLYSHAPE)
                        {
                            newShapeList.Add(shp);
                            newShapeList.AddRange(((cPolyShape)next).oShapeList);
                            ShapeList.RemoveAt(ShapeList.FindIndex(sh => sh.IsEqual(shp)));
                            ShapeList.RemoveAt(ShapeList.FindIndex(sh => sh.IsEqual(next)));

                        }
                    }
                    else if (ind > 0) // last index
                    {
                        cShape prev = ShapeList[ind - 1];
                        if (prev.iShape_type == (int)Shape_Type.POLYSHAPE)
                        {
                            newShapeList.AddRange(((cPolyShape)prev).oShapeList);
                            newShapeList.Add(shp);
                            ShapeList.RemoveAt(ShapeList.FindIndex(sh => sh.IsEqual(prev)));
                            ShapeList.RemoveAt(ShapeList.FindIndex(sh => sh.IsEqual(shp)));
                            ind--;

                        }
                    }
                    // An empty newShapeList means no neighbour was a poly shape, so the list keeps
                    // the small shape where it was.
                    if (newShapeList.Any())
                    {
                        cPolyShape newPolyShape = new cPolyShape(newShapeList);
                        ShapeList.Insert(ind, newPolyShape);
                    }
                }


            }
            return ShapeList;
        }
        public static List<cShape> MergeShapes(this List<cShape> shpList)
        {
            // Walks the list with firstSh as the anchor of a run. Lines (or a line and a poly
            // shape whose parts all share its azimuth) with the same start azimuth as the anchor
            // are joined into one line. Arcs with the same radius and centre are joined into one
            // arc. Each join runs from the anchor's start to the current shape's end.
            List<cShape> newShapes = new List<cShape>();

            cLine newLine = null;
            cArc newArc = null;
            cShape nextSh = null;
            shpList = RemoveDublicates(shpList);
            if (shpList.Count > 1)
            {
                cShape firstSh = shpList.First();

                for (int i = 1; i < shpList.Count; i++)
                {
                    nextSh = shpList[i];

                    // Consecutive shapes with equal start azimuth are chained from the start of
                    // the first run shape to the end of the current one. A poly shape joins the
                    // run only if all of its parts share that azimuth.
                    if (firstSh.iShape_type == (int)Shape_Type.LINE && nextSh.iShape_type == (int)Shape_Type.LINE && firstSh.oAzS.IsEqual(nextSh.oAzS))
                    {
                        newLine = new cLine(firstSh.pS, nextSh.pE);
                    }
                    else if (firstSh.iShape_type == (int)Shape_Type.LINE && nextSh.iShape_type == (int)Shape_Type.POLYSHAPE && firstSh.oAzS.IsEqual(nextSh.oAzS) && ((cPolyShape)nextSh).oShapeList.All(sh => sh.oAzS.IsEqual(firstSh.oAzS)))
                    {
                        newLine = new cLine(firstSh.pS, nextSh.pE);
                    }
                    else if (firstSh.iShape_type == (int)Shape_Type.POLYSHAPE && nextSh.iShape_type == (int)Shape_Type.LINE && firstSh.oAzS.IsEqual(nextSh.oAzS) && ((cPolyShape)firstSh).oShapeList.All(sh => sh.oAzS.IsEqual(nextSh.oAzS)))
                    {
                        newLine = new cLine(firstSh.pS, nextSh.pE);
                    }
                    else if (firstSh.iShape_type == (int)Shape_Type.ARC && nextSh.iShape_type == (int)Shape_Type.ARC && cConstants.IsEqual(firstSh.dR, nextSh.dR) && firstSh.pCen.IsEqual(nextSh.pCen))
                    {
                        // The joined arc passes through the anchor arc's mid point as its third
                        // defining point.
                        newArc = new cArc(firstSh.pS, nextSh.pE, firstSh.pMid);
                    }
                    else
                    {
                        // When a run breaks, the pending joined shape is emitted along with the
                        // breaking shape, which then becomes the new anchor. It can therefore be
                        // emitted a second time later, and the closing RemoveDublicates drops such
                        // repeats.
                        if (newLine != null)
                            newShapes.Add(newLine);
                        else if (newArc != null)
                            newShapes.Add(newArc);

                        if (newLine == null && newArc == null)
                            newShapes.Add(firstSh);
                        else
                            newShapes.Add(nextSh);
                        newLine = null;
                        newArc = null;
                        firstSh = nextSh;
                    }


                }
                // After the loop the pending joined shape is emitted. Otherwise the last iteration
                // ended a run and set firstSh to nextSh, so nextSh is the still-open anchor.
                if (newLine != null)
                    newShapes.Add(newLine);
                else if (newArc != null)
                    newShapes.Add(newArc);
                else
                    newShapes.Add(nextSh);
            }
            else
                newShapes.AddRange(shpList);



            return RemoveDublicates(newShapes);

        }


        /******************************************************************/
        /// Smooth points by rearrangement
        /******************************************************************/
        public static List<cPoint> Arrange3D(this IEnumerable<cPoint> points)
        {

            // Orders the points into a chain by nearest neighbour: start at one end of the
            // farthest-apart pair and keep stepping to the closest point not yet placed. Example:
            // input x = 1, 3, 0 on a line; the farthest pair is (3, 0), so the walk starts at 3,
            // steps to 1, then to 0, giving 3, 1, 0. With two points or fewer the points come back
            // in input order.
            cPoint tempPoint;
            List<cPoint> PointList = points.ToList();
            List<cPoint> arrangedPointList = new List<cPoint>();
            List<Tuple<cPoint, cPoint, double>> distanceList = new List<Tuple<cPoint, cPoint, double>>();
            List<int> usedIndices = new List<int>();
            if (PointList.Count > 2)
            {
                for (int i = 0; i < PointList.Count; i++)
                {
                    // A point at zero distance from an earlier point is marked used. Its own row
                    // of pairs is then not built, and it cannot be paired with that earlier point,
                    // so coincident points do not add zero-length steps.
                    if (!usedIndices.Contains(i))
                    {
                        for (int j = i + 1; j < PointList.Count; j++)
                        {
                            double dLen = PointList[i].GetDistanceTo(PointList[j]);
                            if (dLen > 0)
                                distanceList.Add(new Tuple<cPoint, cPoint, double>(PointList[i], PointList[j], dLen));
                            else
                                usedIndices.Add(j);
                        }
                    }
                }
                if (distanceList.Any())
                {
                    // After sorting by descending distance, the first tuple is the farthest pair.
                    // Its first point starts the chain and the tuple is removed so the walk does
                    // not jump straight to the far end.
                    distanceList = distanceList.OrderByDescending(tpl => tpl.Item3).ToList();
                    tempPoint = distanceList.First().Item1;
                    distanceList.RemoveAt(0);
                    // The loop ends when no unused neighbour is found: tempPoint is then left
                    // unchanged and is already in the list, so the condition fails.
                    while (!arrangedPointList.Any(pnt => pnt.IsEqual(tempPoint)))
                    {
                        arrangedPointList.Add(tempPoint);
                        Tuple<cPoint, cPoint, double> closestTpl = distanceList.Where(tpl =>
                        (tpl.Item1.IsEqual(tempPoint) && !arrangedPointList.Any(pnt => pnt.IsEqual(tpl.Item2))) ||
                        (tpl.Item2.IsEqual(tempPoint) && !arrangedPointList.Any(pnt => pnt.IsEqual(tpl.Item1)))
                        ).OrderBy(tpl => tpl.Item3).FirstOrDefault();
                        if (closestTpl != null)
                        {
                            if (closestTpl.Item1.IsEqual(tempPoint))
                                tempPoint = closestTpl.Item2;
                            else
                                tempPoint = closestTpl.Item1;
                            // Each pair taken is removed so it is not considered again; the
                            // placed-point checks above also exclude pairs leading back into the
                            // chain.
                            distanceList.Remove(closestTpl);
                        }

                    }
                }
            }
            else
                arrangedPointList = PointList;
            return arrangedPointList;

        }



    }

}
