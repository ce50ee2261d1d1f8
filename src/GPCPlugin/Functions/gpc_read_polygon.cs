/*
 * Exposes a worksheet function that loads a polygon from a named file and returns it in matrix
 * form. It takes a string and a number. NumericEvaluation trims the string into a file name, turns
 * the number into a boolean flag and passes both to Polygon.FromFile.
 */
using System;

using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;

namespace GPCPlugin.Functions
{
    internal static class gpc_read_polygon
    {
        public const int CHILD_SET1 = 2;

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
                    new ArgumentInfo(ArgumentSections.String), 
                    new ArgumentInfo(ArgumentSections.Numeric) });
        }

        public static bool ExpressionEvaluation(Term root, Term[][] args, ref Store context, ref Term[] result)
        {
            return true;
        }

        public static bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
        {
            // With CHILD_SET1 = 2, index 0 is the file name text and index 1 is the flag.
            string filename = args[CHILD_SET1 - 2].obj.ToString();
            // Substring keeps everything but the first and last character, so a 10-character text
            // yields 8, and text shorter than two characters makes Substring throw. The flag is
            // cast to int, truncating toward zero: 1 and 1.9 give true, while 0.9 and 2 give
            // false.
            GpcWrapper.Polygon poly = GpcWrapper.Polygon.FromFile(filename.Substring(1, filename.Length-2), ((int)args[CHILD_SET1 - 1].obj.ToDouble()) == 1);
            result = poly.ToTMatrix();
            return true;
        }

        public static string Name = "gpc_read_polygon";
        private static string[] langEng = new string[] { "(F, H) Read polygon from file with name F and hole write flag H" };
        private static string[] langRus = new string[] { @"(F, H) Считывает многоугольник из файла F, H - флаг записи, что контур является внутренним(вырезает дыру)" };
    }
}
