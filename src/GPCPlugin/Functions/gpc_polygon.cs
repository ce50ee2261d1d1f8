/*
 * Exposes a one-argument worksheet function that turns a vertex list into a GPC polygon and
 * returns that polygon in matrix form. The plugin routes a call here only when it has exactly one
 * argument. NumericEvaluation wraps the vertex matrix, adds it as a contour to a newly built
 * polygon and converts the polygon back to a matrix.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;

namespace GPCPlugin.Functions
{
    internal static class gpc_polygon
    {
        public const int CHILD_SET1 = 1;

        public static TermInfo GetTermInfo()
        {
            return GetTermInfo("ENG");
        }

        public static TermInfo GetTermInfo(string lang)
        {
            string description;
            switch (lang)
            {
                case "RUS":
                case "UKR":
                case "BEL":
                    description = langRus[0];
                    break;
                default:
                    description = langEng[0];
                    break;
            }

            return new TermInfo(
                name: Name,
                type: TermType.ArrVar,
                description: description,
                forSection: FunctionSections.None,
                hasOptArgs: true,
                paramOrder: new ArgumentInfo[] { 
                    new ArgumentInfo(ArgumentSections.Polygon) });
        }

        public static bool ExpressionEvaluation(Term root, Term[][] args, ref Store context, ref Term[] result)
        {
            // Reports success without setting result or context; the value itself comes from
            // NumericEvaluation.
            return true;
        }

        public static bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
        {
            GpcWrapper.Polygon poly = new GpcWrapper.Polygon();
            // poly is built with no arguments just above, and this is its only AddContour call;
            // false is passed as the second argument.
            poly.AddContour(new GpcWrapper.VertexList((TMatrix)args[CHILD_SET1 - 1]), false);
            result = poly.ToTMatrix();
            return true;
        }

        public static string Name = "gpc_polygon";
        private static string[] langEng = new string[] { "(V) Return polygon with Vertix list" };
        private static string[] langRus = new string[] { "(V) Возвращает многоугольник в формате GPC, V - список вершин (матрица из двух столбцов X,Y; количество строк равно количеству вершин)" };
    }
}
