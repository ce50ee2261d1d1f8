/*
 * Exposes a worksheet function that saves a polygon to a named file. It takes the polygon matrix,
 * a file name string and a numeric flag. NumericEvaluation rebuilds the polygon and trims the name
 * and converts the flag the same way the reading function does. It then calls Save and returns
 * zero as its worksheet value.
 */
using System;

using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;

namespace GPCPlugin.Functions
{
    internal static class gpc_write_polygon
    {
        public const int CHILD_SET1 = 3;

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
                    new ArgumentInfo(ArgumentSections.Polygon), 
                    new ArgumentInfo(ArgumentSections.String),
                    new ArgumentInfo(ArgumentSections.Numeric) });
        }

        public static bool ExpressionEvaluation(Term root, Term[][] args, ref Store context, ref Term[] result)
        {
            return true;
        }

        public static bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
        {
            // With CHILD_SET1 = 3, the offsets give args 0 (polygon), 1 (file name) and 2 (flag).
            GpcWrapper.Polygon poly = new GpcWrapper.Polygon((TMatrix)args[CHILD_SET1 - 3]);
            string filename = args[CHILD_SET1 - 2].obj.ToString();
            // The name loses its first and last character. The flag counts as set only when its
            // value truncates to 1, so 1.5 saves with it set and 2 does not.
            poly.Save(filename.Substring(1, filename.Length - 2), ((int)args[CHILD_SET1 - 1].obj.ToDouble()) == 1);
            // The worksheet value is a constant 0, and the file is the only output.
            result = new TNumber(0d);
            return true;
        }

        public static string Name = "gpc_write_polygon";
        private static string[] langEng = new string[] { "(P, F, H) Write polygon P to file with name F and hole write flag H" };
        private static string[] langRus = new string[] { @"(P, F, H) Записывает многоугольник P в файл F, H - флаг записи, что контур является внутренним(вырезает дыру)" };
    }
}
