/*
 * These tests drive the plug-in only through its host interfaces, as SMath Studio does. xUnit
 * builds a new class instance, and so a new initialized Plugin, for each test. Call looks up the
 * registered term by name, builds the call from it and asserts that NumericEvaluation handled it.
 * Polygons pass between calls as matrices in the layout that Polygon reads and writes. Matrix and
 * Square build the inputs, and Flat and Area read the results back.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GPCPlugin;
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using Xunit;

namespace GPCPlugin.Tests
{
    /// <summary>
    /// Each job as the host runs it: through the plug-in's interfaces, with each call's term built
    /// from what the plug-in registered under that name.
    /// </summary>
    public class PluginTests
    {
        private readonly Plugin plugin = new Plugin();

        /// <summary>
        /// Initialize builds the registered terms; the language test below shows it must run again
        /// before new descriptions appear.
        /// </summary>
        public PluginTests()
        {
            ((IPlugin)plugin).Initialize();
        }

        private TNumber Call(string name, params TNumber[] args)
        {
            // Single fails the test unless the name is registered exactly once, and the term takes
            // its type from that registration.
            TermInfo info = ((IPluginHandleEvaluation)plugin).TermsHandled.Single(term => term.Name == name);
            TNumber result = null;
            // An unhandled call fails here, so every caller gets a non-null result.
            Assert.True(((IPluginMathNumericEvaluation)plugin).NumericEvaluation(new Term(info.Name, info.Type, args.Length), args, ref result));
            return result;
        }

        private static TNumber Number(double value) => new TNumber(value);

        private static TNumber Matrix(params double[] xy)
        {
            double[,] values = new double[xy.Length / 2, 2];
            // BlockCopy fills the array row by row, so the values x, y pairs become rows:
            // Matrix(0, 0, 4, 0, 0, 4) gives [0 0; 4 0; 0 4].
            Buffer.BlockCopy(xy, 0, values, 0, xy.Length * sizeof(double));
            return new TMatrix(values);
        }

        /// <summary>
        /// Corners run counterclockwise: (from, from), (to, from), (to, to), (from, to).
        /// </summary>
        private static TNumber Square(double from, double to) => Matrix(from, from, to, from, to, to, from, to);

        /// <summary>
        /// Cast walks a two-dimensional array row by row, so [1 0; 3 0] flattens to 1, 0, 3, 0.
        /// </summary>
        private static double[] Flat(TNumber matrix) => ((TMatrix)matrix).Values.Cast<double>().ToArray();

        /// <summary>
        /// Area of a polygon in the matrix layout, its holes taken away.
        /// </summary>
        private static double Area(TNumber polygon)
        {
            double[,] rows = ((TMatrix)polygon).Values;
            double area = 0;
            // Row 0 holds the contour count. Each contour is a header row [n, hole flag] and then
            // n vertex rows, so the next header is n + 1 rows further on.
            for (int row = 1, c = 0; c < rows[0, 0]; c++, row += (int)rows[row, 0] + 1)
            {
                int n = (int)rows[row, 0];
                double twice = 0;
                for (int v = 0; v < n; v++)
                    twice += rows[row + 1 + v, 0] * rows[row + 1 + (v + 1) % n, 1] - rows[row + 1 + (v + 1) % n, 0] * rows[row + 1 + v, 1];
                // Abs removes the effect of vertex order, so only the hole flag sets the sign.
                area += (rows[row, 1] == 1 ? -0.5 : 0.5) * Math.Abs(twice);
            }
            return area;
        }

        [Fact]
        public void Initialize_DeclaresHostAndRegistersSixFunctionsInHostLanguage()
        {
            AssemblyInfo host = ((IPlugin)plugin).Dependences.Single();
            Assert.Equal(("SMath Studio", new Version(0, 93), new Guid("a37cba83-b69c-4c71-9992-55ff666763bd")), (host.Title, host.Version, host.Guid));
            TermInfo[] terms = ((IPluginHandleEvaluation)plugin).TermsHandled;
            Assert.Equal(new[] { "gpc_polygon", "gpc_add_contour", "gpc_clip", "gpc_get_contour", "gpc_write_polygon", "gpc_read_polygon" }, terms.Select(term => term.Name));
            Assert.All(terms, term => Assert.Equal(TermType.ArrVar, term.Type));
            Assert.Equal("(V) Return polygon with Vertix list", terms[0].Description);

            // CurLang3Letter is static and shared by all tests, so finally restores it even when
            // an assertion fails.
            try
            {
                GlobalParams.CurLang3Letter = "BEL";
                ((IPlugin)plugin).Initialize();
                Assert.All(((IPluginHandleEvaluation)plugin).TermsHandled, term => Assert.Contains("многоугольник", term.Description));
            }
            finally
            {
                GlobalParams.CurLang3Letter = "ENG";
            }
        }

        [Fact]
        public void Polygon_HasVertexListAsItsOneOuterContour()
        {
            // Header [1, 0], then the contour header [3, 0] with the flag 0 for an outer contour,
            // then the three vertices.
            Assert.Equal(new double[] { 1, 0, 3, 0, 0, 0, 4, 0, 0, 4 }, Flat(Call("gpc_polygon", Matrix(0, 0, 4, 0, 0, 4))));
        }

        [Fact]
        public void AddContour_MarksHoleOnlyWhenFlagTruncatesToOne()
        {
            TNumber triangle = Call("gpc_polygon", Matrix(0, 0, 4, 0, 0, 4));
            // Flag 1.7 truncates to 1 and marks a hole. Flag 2 does not, as row 5, the second
            // contour's header, shows.
            Assert.Equal(new double[] { 2, 0, 3, 0, 0, 0, 4, 0, 0, 4, 2, 1, 1, 1, 2, 1 },
                Flat(Call("gpc_add_contour", triangle, Matrix(1, 1, 2, 1), Number(1.7))));
            Assert.Equal(0, ((TMatrix)Call("gpc_add_contour", triangle, Matrix(1, 1, 2, 1), Number(2))).Values[5, 1]);
        }

        [Theory]
        [InlineData(0, 12)]
        [InlineData(1, 4)]
        [InlineData(2, 24)]
        [InlineData(3, 28)]
        public void Clip_AppliesOperationToFirstPolygonBySecond(int operation, double area)
        {
            // Each square has area 16 and they overlap on 4. The areas match difference 12,
            // intersection 4, xor 24 and union 28 for operations 0 to 3.
            TNumber result = Call("gpc_clip", Number(operation), Call("gpc_polygon", Square(0, 4)), Call("gpc_polygon", Square(2, 6)));
            Assert.Equal(area, Area(result), 6);
        }

        [Fact]
        public void Clip_FlagsHolesOfResultAndTakesThemAsInput()
        {
            TNumber big = Call("gpc_polygon", Square(0, 10));
            TNumber ring = Call("gpc_clip", Number(0), big, Call("gpc_polygon", Square(3, 6.125)));
            double[,] rows = ((TMatrix)ring).Values;
            // Row 6 is the second header, since the first contour fills rows 1 to 5. The outer
            // contour has flag 0 and the hole has flag 1. 6.125 gives a side of 3.125, which
            // binary holds exactly.
            Assert.Equal((2, 4, 0, 4, 1), (rows[0, 0], rows[1, 0], rows[1, 1], rows[6, 0], rows[6, 1]));
            Assert.Equal(100 - 3.125 * 3.125, Area(ring), 6);
            // Under even-odd fill, the inner contour still cuts a hole when the ring is clipped
            // again.
            Assert.Equal(100 - 3.125 * 3.125, Area(Call("gpc_clip", Number(1), ring, big)), 6);
            // Disjoint squares give an empty polygon, which is just the header [0, 0].
            Assert.Equal(new double[] { 0, 0 }, Flat(Call("gpc_clip", Number(1), big, Call("gpc_polygon", Square(20, 30)))));
        }

        [Fact]
        public void GetContour_CountsFromOneAndClosesDrawContour()
        {
            TNumber polygon = Call("gpc_add_contour", Call("gpc_polygon", Square(0, 4)), Matrix(1, 1, 2, 1, 1, 2), Number(1));
            // Draw flag 1 repeats (1, 1) at the end to close the outline.
            Assert.Equal(new double[] { 1, 1, 2, 1, 1, 2, 1, 1 }, Flat(Call("gpc_get_contour", polygon, Number(2), Number(1))));
            Assert.Equal(new double[] { 1, 1, 2, 1, 1, 2 }, Flat(Call("gpc_get_contour", polygon, Number(2), Number(0))));
        }

        [Fact]
        public void WriteAndReadPolygon_KeepHoleFlagsOnlyWithH()
        {
            TNumber polygon = Call("gpc_add_contour", Call("gpc_polygon", Matrix(0, 0, 4.5, 0, 0, 4)), Matrix(1, 1, 2, 1, 1, 2), Number(1));
            string file = Path.GetTempFileName();
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                // ru-RU writes a decimal comma, so the "4.5" below shows that writing and reading
                // use the invariant culture.
                CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
                Assert.Equal(0, Call("gpc_write_polygon", polygon, new TString(file), Number(1)).obj.ToDouble());
                // With flags, a line with the hole flag follows each vertex count.
                Assert.Equal("2\n3\n0\n0 0\n4.5 0\n0 4\n3\n1\n1 1\n2 1\n1 2\n", File.ReadAllText(file));
                Assert.Equal(Flat(polygon), Flat(Call("gpc_read_polygon", new TString(file), Number(1))));

                Call("gpc_write_polygon", polygon, new TString(file), Number(0));
                Assert.Equal("2\n3\n0 0\n4.5 0\n0 4\n3\n1 1\n2 1\n1 2\n", File.ReadAllText(file));
                // When flags are not read, every contour comes back as outer.
                Assert.Equal(0, ((TMatrix)Call("gpc_read_polygon", new TString(file), Number(0))).Values[5, 1]);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                File.Delete(file);
            }
        }

        [Fact]
        public void ReadPolygon_ThrowsForMissingFile()
        {
            // The read error leaves NumericEvaluation as an exception; the call does not return
            // false.
            Assert.Throws<FileNotFoundException>(() => Call("gpc_read_polygon", new TString(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".gpc")), Number(1)));
        }

        [Fact]
        public void CallWithOtherNumberOfArguments_IsLeftUnhandled()
        {
            Term call = new Term("gpc_polygon", TermType.ArrVar, 2);
            TNumber result = null;
            Term[] terms = null;
            Store context = null;
            // Two arguments differ from the registered count for gpc_polygon, so both entry points
            // decline.
            Assert.False(((IPluginMathNumericEvaluation)plugin).NumericEvaluation(call, new[] { Square(0, 1), Number(1) }, ref result));
            Assert.False(((IPluginLowLevelEvaluation)plugin).ExpressionEvaluation(call, new Term[2][], ref context, ref terms));
        }
    }
}
