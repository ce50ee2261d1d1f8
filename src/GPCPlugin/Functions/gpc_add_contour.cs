/*
 * Exposes an SMath function that adds one contour to a polygon held as a matrix and marks it as a
 * hole or not. GetTermInfo picks the help text by language code and declares three arguments: two
 * matrices and a constant. NumericEvaluation builds a Polygon from the first matrix, adds the
 * vertex list from the second with the hole flag from the third, and returns the result as a
 * matrix.
 */
using System;
using SMath.Manager;
using SMath.Math.Numeric;

namespace GPCPlugin.Functions
{
	internal static class gpc_add_contour
	{
		public const int CHILD_SET1 = 3;

		const string LanguageEntryId = "ENG";

		public static string Name = "gpc_add_contour";

		public static TermInfo GetTermInfo()
		{
			return GetTermInfo(LanguageEntryId);
		}
		
		public static TermInfo GetTermInfo(string lang)
		{
			string langEntry;

			// The Russian, Ukrainian and Belarusian codes share the Russian text; any other code,
			// null included, falls to the English text.
			switch (lang)
			{
				case "RUS":
				case "UKR":
				case "BEL":
					langEntry = langRus[0];
					break;
				default:
					langEntry = langEng[0];
					break;
			}

			ArgumentInfo[] arguments = new ArgumentInfo[] { 
			
			new ArgumentInfo(ArgumentSections.Matrix), 
			
			new ArgumentInfo(ArgumentSections.Matrix), 

			new ArgumentInfo(ArgumentSections.Constant)
			
			};

			return new TermInfo(Name, TermType.ArrVar, langEntry, FunctionSections.None, true, arguments);
		}


		public static bool ExpressionEvaluation(Term root, Term[][] args, ref SMath.Math.Store context, ref Term[] result)
		{

			return true;
		}

		public static bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// The cast truncates toward zero, and only exactly 1 counts as a hole: 1.7 becomes 1
			// and marks a hole, while 0, 2 or -1 do not.
			int hole = (int)args[2].obj.ToDouble();
			
			GpcWrapper.Polygon pl = new GpcWrapper.Polygon((TMatrix)args[0]);

			
			pl.AddContour(new GpcWrapper.VertexList((TMatrix)args[1]), hole == 1);
			
			result = pl.ToTMatrix();
			
			return true;
		}

		static string[] langEng =
		{
		  "(P, V, H) Add contour V to polygon P. H define contour V is hole or no"
		};

		static string[] langRus =
		{
		  "(P, V, H) Добавляет контур к многоугольник в формате GPC, P - многоугольник, V - список вершин (матрица из двух столбцов X,Y; количество строк равно количеству вершин), H - определяет, вырезает ли дыру в многоугольнике данный контур (0 - не вырезаетб 1 - вырезает)"
		};

	}

}
