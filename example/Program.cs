// The start: plays the host's part, as SMath Studio would for a worksheet. It loads the plug-in,
// lists the functions it registers, then evaluates a few calls and prints each result.
using System;
using System.IO;
using System.Linq;
using GPCPlugin;
using SMath.Manager;
using SMath.Math.Numeric;

Plugin plugin = new Plugin();
((IPlugin)plugin).Initialize();
TermInfo[] terms = ((IPluginHandleEvaluation)plugin).TermsHandled;
foreach (TermInfo info in terms)
    Console.WriteLine(info.Name + " " + info.Description);
Console.WriteLine();

TNumber square = Evaluate("gpc_polygon", Matrix(0, 0, 4, 0, 4, 4, 0, 4));
TNumber withHole = Evaluate("gpc_add_contour", square, Matrix(1, 1, 1.5, 1, 1.5, 1.5, 1, 1.5), Number(1));
TNumber other = Evaluate("gpc_polygon", Matrix(2, 2, 6, 2, 6, 6, 2, 6));
TNumber[] clipped = Enumerable.Range(0, 4).Select(operation => Evaluate("gpc_clip", Number(operation), withHole, other)).ToArray();
Evaluate("gpc_get_contour", clipped[0], Number(1), Number(1));
string file = Path.Combine(Path.GetTempPath(), "gpc_example.txt");
Evaluate("gpc_write_polygon", withHole, new TString(file), Number(1));
Evaluate("gpc_read_polygon", new TString(file), Number(1));
Evaluate("gpc_polygon", Matrix(0, 0, 1, 0, 0, 1), Number(1));

// Builds the call's term from what the plug-in registered under that name.
TNumber Evaluate(string name, params TNumber[] args)
{
    TermInfo info = terms.First(term => term.Name == name);
    Term call = new Term(info.Name, info.Type, args.Length);
    TNumber result = null;
    Console.WriteLine(name + "(" + string.Join(", ", args.Select(arg => arg.obj)) + ")");
    try
    {
        if (((IPluginMathNumericEvaluation)plugin).NumericEvaluation(call, args, ref result))
            Console.WriteLine("  = " + result.obj);
        else
            Console.WriteLine("  left unhandled by the plug-in");
    }
    catch (Exception e)
    {
        Console.WriteLine("  threw " + e.GetType().Name + ": " + e.Message);
    }
    return result;
}

static TNumber Number(double value) => new TNumber(value);

static TNumber Matrix(params double[] xy)
{
    double[,] values = new double[xy.Length / 2, 2];
    Buffer.BlockCopy(xy, 0, values, 0, xy.Length * sizeof(double));
    return new TMatrix(values);
}
