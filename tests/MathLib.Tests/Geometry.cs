using MathLib;
using Xunit;

namespace MathLib.Tests
{
    /// <summary>
    /// Assertions shared by the shape tests.
    /// </summary>
    internal static class Geometry
    {
        public static void AssertPoint(double x, double y, cPoint p, int digits = 4)
        {
            Assert.Equal(x, p.dX, digits);
            Assert.Equal(y, p.dY, digits);
        }
    }
}
