/*
 * Exposes a three-argument worksheet function that rebuilds a GPC polygon from its matrix form and
 * returns one of its contours. GetTermInfo describes the function to the host in English or
 * Russian. The plugin calls NumericEvaluation only when the call has exactly CHILD_SET1 arguments,
 * so the offsets index args 0, 1 and 2.
 */
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;

namespace GPCPlugin.Functions
{
    internal static class gpc_get_contour
    {
        /// <summary>
        /// Argument count, with 3 here: NumericEvaluation reads args[CHILD_SET1 - 3] as the polygon
        /// (index 0), args[CHILD_SET1 - 2] as the contour number (1) and args[CHILD_SET1 - 1] as
        /// the flag (2).
        /// </summary>
        public const int CHILD_SET1 = 3;

        public static TermInfo GetTermInfo()
        {
            return GetTermInfo("ENG");
        }

        public static TermInfo GetTermInfo(string lang)
        {
            string description;
            // Russian, Ukrainian and Belarusian codes share the Russian text, and any other code
            // gets English.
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
                    new ArgumentInfo(ArgumentSections.Polygon), 
                    new ArgumentInfo(ArgumentSections.Numeric), 
                    new ArgumentInfo(ArgumentSections.Numeric) });
        }

        public static bool ExpressionEvaluation(Term root, Term[][] args, ref Store context, ref Term[] result)
        {
            return true;
        }

        public static bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
        {
            GpcWrapper.Polygon poly = new GpcWrapper.Polygon((TMatrix)args[CHILD_SET1 - 3]);
            result = poly.GetContour(args[CHILD_SET1 - 2], args[CHILD_SET1 - 1]);
            return true;
        }

        public static string Name = "gpc_get_contour";
        private static string[] langEng = new string[] { "(P, N, F) Return N-contour from polygon P. F - set 1 to return draw contour" };
        private static string[] langRus = new string[] { "(P, N, F) Возвращает N-ый контур многоугольника P, F - установить в 1 для возврата контура пригодного для вывода на график (0 - список вершин контура)" };
    }
}
