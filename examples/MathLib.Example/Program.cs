using System;
using MathLib;

namespace MathLib.Example
{
    /// <summary>
    /// Checks the licence as a caller of the library does, then intersects a circle with a line.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            int iCode = cConstants.LoadMath();
            if (iCode != -1)
            {
                Console.WriteLine(cErrorTrapping.GetMessage(iCode));
                return 1;
            }

            cCircle oCircle = new cCircle(new cPoint(0, 0), 5);
            cLine oLine = new cLine(new cPoint(-10, 3), new cPoint(10, 3));
            foreach (strIntersectionNode node in oCircle.IntersectionWith(oLine))
                Console.WriteLine("({0}, {1})", node.intersectionPoint.dX, node.intersectionPoint.dY);
            return 0;
        }
    }
}
