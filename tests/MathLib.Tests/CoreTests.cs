/*
 * Checks the core helpers with xUnit facts. They cover azimuth normalisation, comparison, ranges,
 * midpoints and quadrants, and number extensions that compare at five decimals and parse either
 * decimal mark. They also cover the quadratic solvers, numbers and ordinals spelled out in words,
 * population standard deviation, and peak finding. The licence facts check the codes LoadMath
 * returns for a missing, empty or unreadable file. Those facts change the process working
 * directory, so they share one named collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MathLib;
using Xunit;

namespace MathLib.Tests
{
    public class AzimuthTests
    {
        [Fact]
        public void ConstructorNormalisesIntoOneTurn()
        {
            // Azimuths fold into one turn: −π/2 becomes 3π/2, and 7 becomes 7 − 2π ≈ 0.717.
            Assert.Equal(3 * Math.PI / 2, new cAzimuth(-Math.PI / 2).dValue, 10);
            Assert.Equal(7 - 2 * Math.PI, new cAzimuth(7).dValue, 10);
        }

        [Fact]
        public void IsEqualMatchesAcrossZeroAndTwoPi()
        {
            // Azimuths 0.00002 apart across zero count as equal, so IsEqual compares round the
            // turn. Comparing an azimuth with null through != gives true.
            Assert.True(new cAzimuth(0.00001).IsEqual(new cAzimuth(2 * Math.PI - 0.00001)));
            Assert.False(new cAzimuth(0.1).IsEqual(new cAzimuth(0.2)));
            Assert.True(new cAzimuth(0.1) != null);
        }

        [Fact]
        public void BelongToWrapsThroughZero()
        {
            // The range from 300° to 10° wraps through zero, so 350° lies inside it and 180° does
            // not.
            cAzimuth az350 = new cAzimuth(350 * Math.PI / 180);
            Assert.True(az350.BelongTo(300 * Math.PI / 180, 10 * Math.PI / 180));
            Assert.False(new cAzimuth(Math.PI).BelongTo(300 * Math.PI / 180, 10 * Math.PI / 180));
        }

        [Fact]
        public void MidOf350And10IsZero()
        {
            // The midpoint of 350° and 10° is taken across zero, so it is 0 and not 180°.
            cAzimuth mid = new cAzimuth(350 * Math.PI / 180).GetMidWith(new cAzimuth(10 * Math.PI / 180));
            Assert.Equal(0, mid.dValue, 6);
        }

        [Fact]
        public void ToGradCountsFromAQuarterTurn()
        {
            // ToGrad does not start at zero: azimuth 0 gives 100 and π/2 gives 0.
            Assert.Equal(100, new cAzimuth(0).ToGrad(), 8);
            Assert.Equal(0, new cAzimuth(Math.PI / 2).ToGrad(), 8);
        }

        [Fact]
        public void GetQuadrant()
        {
            // Quadrants are numbered 0 to 3. −0.1 folds to just under 2π, so it falls in quadrant
            // 3.
            Assert.Equal(0, new cAzimuth(0).GetQuadrant());
            Assert.Equal(1, new cAzimuth(Math.PI / 2).GetQuadrant());
            Assert.Equal(2, new cAzimuth(Math.PI).GetQuadrant());
            Assert.Equal(3, new cAzimuth(-0.1).GetQuadrant());
        }
    }

    public class NumberTests
    {
        [Fact]
        public void IsEqualAndCompareRoundToFiveDecimals()
        {
            // 1.000004 rounds to 1.00000 at five decimals, so it equals 1, while 1.00001 does not.
            // dCompare gives 0 for an equal pair and otherwise the difference: 1.5 against 1 gives
            // 0.5.
            Assert.True(1.000004.IsEqual(1));
            Assert.False(1.00001.IsEqual(1));
            Assert.Equal(0, 1.000004.dCompare(1));
            Assert.Equal(0.5, 1.5.dCompare(1));
        }

        [Fact]
        public void ConvertionsReadBothDecimalMarks()
        {
            // "." and "," both parse as the decimal mark, and text that is no number gives 0.
            // ObjToBoolean accepts "true" and 1 but not "yes".
            Assert.Equal(1.5, "1.5".StringToDouble());
            Assert.Equal(1.5, "1,5".StringToDouble());
            Assert.Equal(0, "abc".StringToInt());
            Assert.True("true".ObjToBoolean());
            Assert.True(((object)1).ObjToBoolean());
            Assert.False("yes".ObjToBoolean());
        }

        [Fact]
        public void QuadraticGivesBothRootsOrNull()
        {
            cEquationSolver solver = new cEquationSolver();
            // x² − 3x + 2 gives the roots 2 and 1, in that order. x² + 1 has no real root, so the
            // result is null.
            Assert.Equal(new double[] { 2, 1 }, solver.Quadratic(1, -3, 2));
            Assert.Null(solver.Quadratic(1, 0, 1));
        }

        [Fact]
        public void QuadraticSystemMeetsLineAndCircle()
        {
            // The line y = 3 (0 x + 1 y - 3 = 0) with x² + y² - 25 = 0.
            cPoint[] points = new cEquationSolver().QuadraticSystem(0, 1, -3, 1, 0, 1, 0, 0, -25);
            Geometry.AssertPoint(4, 3, points[0]);
            Geometry.AssertPoint(-4, 3, points[1]);
        }

        [Fact]
        public void NumbersInWords()
        {
            // 250000 counts as two lakhs and fifty thousand, and the expected text keeps its
            // trailing space.
            Assert.Equal("One Hundred and Five", MyExtensions.ConvertNumbertoWords(105));
            Assert.Equal("Two Lakhs Fifty Thousand ", MyExtensions.ConvertNumbertoWords(250000));
            Assert.Equal("One Hundred and Nineteen", MyExtensions.ConvertNumbertoWords(119));
            // An ordinal changes only the last word: 21 gives "Twenty First" and 32 gives "Thirty
            // Second". 12, 20, 100 and 1000 take their own ordinal forms.
            Assert.Equal("Twenty First", 21.ToOrdinal());
            Assert.Equal("Second", 2.ToOrdinal());
            Assert.Equal("Fourth", 4.ToOrdinal());
            Assert.Equal("One Hundredth", 100.ToOrdinal());
            Assert.Equal("One Thousandth", 1000.ToOrdinal());
            Assert.Equal("Twelfth", 12.ToOrdinal());
            Assert.Equal("Twentieth", 20.ToOrdinal());
            Assert.Equal("Thirty Second", 32.ToOrdinal());
        }

        [Fact]
        public void StandardDeviationOfThePopulation()
        {
            // The mean is 5 and the squared deviations sum to 32. 32 / 8 = 4, whose root is 2. A
            // single value gives 0.
            Assert.Equal(2, new List<double> { 2, 4, 4, 4, 5, 5, 7, 9 }.CalculateStandardDeviation(), 10);
            Assert.Equal(0, new List<double> { 3 }.CalculateStandardDeviation());
        }

        [Fact]
        public void FindPeaksInAWindow()
        {
            // With a window of 3, indices 1 (value 5) and 5 (value 6) come back as peaks.
            List<double> values = new List<double> { 1, 5, 2, 1, 1, 6, 1 };
            Assert.Equal(new List<int> { 1, 5 }, values.FindPeaks(3));
        }
    }

    /// <summary>
    /// Load reads acwingk.xml from the working directory, so these run in a temporary one, one at a
    /// time. No file written here decodes to a licence.
    /// </summary>
    [Collection("WorkingDirectory")]
    public class LicenceTests
    {
        /// <summary>
        /// Runs the body in a new temporary directory. The finally block restores the old working
        /// directory and deletes the temporary one, even when the body throws.
        /// </summary>
        private static T InTempDirectory<T>(Func<T> run)
        {
            string sOld = Directory.GetCurrentDirectory();
            string sTemp = Directory.CreateTempSubdirectory().FullName;
            Directory.SetCurrentDirectory(sTemp);
            try
            {
                return run();
            }
            finally
            {
                Directory.SetCurrentDirectory(sOld);
                Directory.Delete(sTemp, true);
            }
        }

        [Fact]
        public void NoLicenceFileIsFileNotFound()
        {
            // With no licence file present, LoadMath returns 1, which cErrorTrapping maps to "File
            // not found".
            int iCode = InTempDirectory(() => cConstants.LoadMath());
            Assert.Equal(1, iCode);
            Assert.Equal("File not found", cErrorTrapping.GetMessage(iCode));
        }

        [Fact]
        public void EmptyLicenceFileIsFileEmpty()
        {
            // An empty file gives code 2, "File empty".
            int iCode = InTempDirectory(() => { File.WriteAllText("acwingk.xml", ""); return cConstants.LoadMath(); });
            Assert.Equal(2, iCode);
            Assert.Equal("File empty", cErrorTrapping.GetMessage(iCode));
        }

        [Fact]
        public void LineThatIsNotABinaryByteIsUnknownException()
        {
            // A line that cannot be read as a binary byte gives code 0, "Unknown exception".
            int iCode = InTempDirectory(() => { File.WriteAllText("acwingk.xml", "not a byte\n"); return cConstants.LoadMath(); });
            Assert.Equal(0, iCode);
            Assert.Equal("Unknown exception", cErrorTrapping.GetMessage(iCode));
        }

        [Fact]
        public void ReadFile1WithoutItsFileGivesNothing()
        {
            // Without its file, ReadFile1 returns an empty result rather than throwing.
            Assert.Empty(InTempDirectory(() => new Load().ReadFile1()));
        }
    }
}
