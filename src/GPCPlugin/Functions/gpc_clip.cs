/*
 * Exposes an SMath function that applies a GPC boolean operation to two polygons held as matrices.
 * GetTermInfo declares the operation code followed by two polygon matrices. NumericEvaluation
 * builds both polygons, clips the first by the second and returns the result as a matrix.
 */
using System;
using SMath.Manager;
using SMath.Math.Numeric;

namespace GPCPlugin.Functions
{
	internal static class gpc_clip
	{
		public const int CHILD_SET1 = 3;

		
		const string LanguageEntryId = "ENG";

		public static string Name = "gpc_clip";

		public static TermInfo GetTermInfo()
		{
			return GetTermInfo(LanguageEntryId);
		}
		
		public static TermInfo GetTermInfo(string lang)
		{
			string langEntry;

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
			
			new ArgumentInfo(ArgumentSections.Constant), 
			
			new ArgumentInfo(ArgumentSections.Matrix), 

			new ArgumentInfo(ArgumentSections.Matrix)
			
			};

			return new TermInfo(Name, TermType.ArrVar, langEntry, FunctionSections.None, true, arguments);
		}


		public static bool ExpressionEvaluation(Term root, Term[][] args, ref SMath.Math.Store context, ref Term[] result)
		{

			return true;
		}

		public static bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
		{
			// The second argument is the subject and the third is the clip polygon, so the order
			// matters for non-symmetric operations such as difference.
			GpcWrapper.Polygon pl = new GpcWrapper.Polygon((TMatrix)args[1]);

			GpcWrapper.Polygon pl_clip = new GpcWrapper.Polygon((TMatrix)args[2]);

			// The operation code is truncated to an int and cast straight to GpcOperation, so 1.9
			// becomes 1. What each number means is decided by that enum's values.
			result = pl.Clip((GpcWrapper.GpcOperation)((int)args[0].obj.ToDouble()), pl_clip).ToTMatrix();
			
			return true;
		}

		static string[] langEng =
		{
		  "(O, P1, P2) Clip two polygon"
		};

		static string[] langRus =
		{
		  "(O, P1, P2) Операция с двумя многоугольниками в формате GPC, O - (0 - Differece, 1 - Intersection, 2 - XOr, 3 - Union)"
		};

	}

}
