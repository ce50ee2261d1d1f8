/*
 * Registers the GPC polygon functions with the host and routes their evaluation. Initialize fills
 * the dependency list and the term list that the two interface properties return, so those
 * properties are null until it has run. Both evaluation entry points match a term by ArrVar type,
 * name and argument count, in the same order, and hand it to the first matching function class. A
 * term that matches none returns false.
 */
using System;
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;

namespace GPCPlugin
{
    public class Plugin : IPluginLowLevelEvaluation, IPluginMathNumericEvaluation, IPluginHandleEvaluation, IPlugin, IDisposable
    {
        /// <summary>
        /// Terms built in Initialize, one per function, each carrying the name and argument list
        /// that the dispatch checks compare against.
        /// </summary>
        private TermInfo[] ИнформацияЭлементов;
        /// <summary>
        /// Holds the single dependency entry for the host application, set in Initialize.
        /// </summary>
        private AssemblyInfo[] ИнформацияСборки;

        TermInfo[] IPluginHandleEvaluation.TermsHandled { get { return ИнформацияЭлементов; } }

        AssemblyInfo[] IPlugin.Dependences { get { return ИнформацияСборки; } }

        void IPlugin.Initialize()
        {
            ИнформацияСборки = new AssemblyInfo[]
            {
                new AssemblyInfo(
                    "SMath Studio",
                    new Version(0, 93),
                    new Guid("a37cba83-b69c-4c71-9992-55ff666763bd"))
            };

            // Descriptions are chosen once, from the language code current at this moment, so they
            // keep that language until Initialize runs again.
            ИнформацияЭлементов = new TermInfo[]
                {
                     Functions.gpc_polygon.GetTermInfo(GlobalParams.CurLang3Letter),
                     Functions.gpc_add_contour.GetTermInfo(GlobalParams.CurLang3Letter),
                     Functions.gpc_clip.GetTermInfo(GlobalParams.CurLang3Letter),
                     Functions.gpc_get_contour.GetTermInfo(GlobalParams.CurLang3Letter),
                     Functions.gpc_write_polygon.GetTermInfo(GlobalParams.CurLang3Letter),
                     Functions.gpc_read_polygon.GetTermInfo(GlobalParams.CurLang3Letter)
                };
        }

        void IDisposable.Dispose()
        {
            // Нечего освобождать
        }

        /// <summary>
        /// Symbolic entry point: for the polygon, contour, read and write functions, the handler
        /// returns true without setting result, so a matched term counts as handled with result
        /// unchanged.
        /// </summary>
        bool IPluginLowLevelEvaluation.ExpressionEvaluation(Term root, Term[][] args, ref Store context, ref Term[] result)
        {
            if (root.Type == TermType.ArrVar)
            {
                // Each function's CHILD_SET1 has to agree with its paramOrder length.
                if (root.Text == GPCPlugin.Functions.gpc_polygon.Name && root.ChildCount == GPCPlugin.Functions.gpc_polygon.CHILD_SET1)
                    return GPCPlugin.Functions.gpc_polygon.ExpressionEvaluation(root, args, ref context, ref result);

                if (root.Text == GPCPlugin.Functions.gpc_add_contour.Name && root.ChildCount == GPCPlugin.Functions.gpc_add_contour.CHILD_SET1)
                    return GPCPlugin.Functions.gpc_add_contour.ExpressionEvaluation(root, args, ref context, ref result);
                
                if (root.Text == GPCPlugin.Functions.gpc_clip.Name && root.ChildCount == GPCPlugin.Functions.gpc_clip.CHILD_SET1)
                    return GPCPlugin.Functions.gpc_clip.ExpressionEvaluation(root, args, ref context, ref result);

                // gpc_get_contour must be called with exactly 3 arguments. A 2-argument call with
                // the same name fails every check and returns false.
                if (root.Text == GPCPlugin.Functions.gpc_get_contour.Name && root.ChildCount == GPCPlugin.Functions.gpc_get_contour.CHILD_SET1)
                    return GPCPlugin.Functions.gpc_get_contour.ExpressionEvaluation(root, args, ref context, ref result);

                if (root.Text == GPCPlugin.Functions.gpc_write_polygon.Name && root.ChildCount == GPCPlugin.Functions.gpc_write_polygon.CHILD_SET1)
                    return GPCPlugin.Functions.gpc_write_polygon.ExpressionEvaluation(root, args, ref context, ref result);

                // Unlike the branches above, this one returns true only when the handler does and
                // otherwise falls through to the final false, which gives the same outcome.
                if (root.Text == GPCPlugin.Functions.gpc_read_polygon.Name && root.ChildCount == GPCPlugin.Functions.gpc_read_polygon.CHILD_SET1)
                    if (GPCPlugin.Functions.gpc_read_polygon.ExpressionEvaluation(root, args, ref context, ref result))
                        return true;
            }
            return false;
        }

        /// <summary>
        /// Numeric entry point: args holds the evaluated arguments in paramOrder order, and each
        /// handler indexes them through CHILD_SET1 offsets.
        /// </summary>
        bool IPluginMathNumericEvaluation.NumericEvaluation(Term value, TNumber[] args, ref TNumber result)
        {
            if (value.Type == TermType.ArrVar)
            {
                // The name and count checks run in the same order as in ExpressionEvaluation. A
                // matching handler writes result, and its true return reports that the value is
                // ready.
                if (value.Text == GPCPlugin.Functions.gpc_polygon.Name && value.ChildCount == GPCPlugin.Functions.gpc_polygon.CHILD_SET1)
                    return GPCPlugin.Functions.gpc_polygon.NumericEvaluation(value, args, ref result);

                if (value.Text == GPCPlugin.Functions.gpc_add_contour.Name && value.ChildCount == GPCPlugin.Functions.gpc_add_contour.CHILD_SET1)
                    return GPCPlugin.Functions.gpc_add_contour.NumericEvaluation(value, args, ref result);

                if (value.Text == GPCPlugin.Functions.gpc_clip.Name && value.ChildCount == GPCPlugin.Functions.gpc_clip.CHILD_SET1)
                    return GPCPlugin.Functions.gpc_clip.NumericEvaluation(value, args, ref result);

                if (value.Text == GPCPlugin.Functions.gpc_get_contour.Name && value.ChildCount == GPCPlugin.Functions.gpc_get_contour.CHILD_SET1)
                    return GPCPlugin.Functions.gpc_get_contour.NumericEvaluation(value, args, ref result);

                if (value.Text == GPCPlugin.Functions.gpc_write_polygon.Name && value.ChildCount == GPCPlugin.Functions.gpc_write_polygon.CHILD_SET1)
                    return GPCPlugin.Functions.gpc_write_polygon.NumericEvaluation(value, args, ref result);

                if (value.Text == GPCPlugin.Functions.gpc_read_polygon.Name && value.ChildCount == GPCPlugin.Functions.gpc_read_polygon.CHILD_SET1)
                    if (GPCPlugin.Functions.gpc_read_polygon.NumericEvaluation(value, args, ref result))
                        return true;
            }
            return false;
        }
    }
}
