// Stand-in for SMath Studio, the host program that loads this plug-in, which no registry serves.
// It holds only the members of SMath.Manager that the plug-in and the example call.
using System;
using SMath.Math;
using SMath.Math.Numeric;

namespace SMath.Manager
{
    public enum TermType { ArrVar }

    public enum ArgumentSections { Constant, Matrix, Numeric, Polygon, String }

    public enum FunctionSections { None }

    public class ArgumentInfo
    {
        public ArgumentInfo(ArgumentSections section)
        {
        }
    }

    /// <summary>
    /// A function the plug-in registers: its name, the type of term that calls it and its description.
    /// </summary>
    public class TermInfo
    {
        public TermInfo(string name, TermType type, string description, FunctionSections forSection, bool hasOptArgs, params ArgumentInfo[] paramOrder)
        {
            Name = name;
            Type = type;
            Description = description;
        }

        public string Name { get; }
        public TermType Type { get; }
        public string Description { get; }
    }

    /// <summary>
    /// A call in a worksheet: the function's name, the term's type and the number of arguments.
    /// </summary>
    public class Term
    {
        public Term(string text, TermType type, int childCount)
        {
            Text = text;
            Type = type;
            ChildCount = childCount;
        }

        public string Text { get; }
        public TermType Type { get; }
        public int ChildCount { get; }
    }

    /// <summary>
    /// A program the plug-in depends on.
    /// </summary>
    public class AssemblyInfo
    {
        public AssemblyInfo(string title, Version version, Guid guid)
        {
            Title = title;
            Version = version;
            Guid = guid;
        }

        public string Title { get; }
        public Version Version { get; }
        public Guid Guid { get; }
    }

    public static class GlobalParams
    {
        /// <summary>
        /// The host's interface language as a three-letter code.
        /// </summary>
        public static string CurLang3Letter = "ENG";
    }

    public interface IPlugin
    {
        AssemblyInfo[] Dependences { get; }
        void Initialize();
    }

    public interface IPluginHandleEvaluation
    {
        TermInfo[] TermsHandled { get; }
    }

    public interface IPluginLowLevelEvaluation
    {
        bool ExpressionEvaluation(Term root, Term[][] args, ref Store context, ref Term[] result);
    }

    public interface IPluginMathNumericEvaluation
    {
        bool NumericEvaluation(Term value, TNumber[] args, ref TNumber result);
    }
}
