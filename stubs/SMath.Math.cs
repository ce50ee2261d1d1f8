// Stand-in for SMath Studio, the host program that loads this plug-in, which no registry serves.
// It holds only the members of SMath.Math and SMath.Math.Numeric that the plug-in and the example
// call: a number, a string and a matrix of numbers.
using System;
using System.Globalization;
using System.Linq;

namespace SMath.Math
{
    /// <summary>
    /// The worksheet's evaluation context.
    /// </summary>
    public class Store
    {
    }
}

namespace SMath.Math.Numeric
{
    public abstract class BaseEntry
    {
        public virtual double ToDouble()
        {
            throw new InvalidCastException(GetType().Name + " is not a number");
        }
    }

    /// <summary>
    /// A real number.
    /// </summary>
    public class TDouble : BaseEntry
    {
        private readonly double value;

        public TDouble(double value)
        {
            this.value = value;
        }

        public override double ToDouble()
        {
            return value;
        }

        public override string ToString()
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A string value; its text is written in the worksheet's quotes.
    /// </summary>
    public class TString : BaseEntry
    {
        private readonly string value;

        public TString(string value)
        {
            this.value = value;
        }

        public override string ToString()
        {
            return "\"" + value + "\"";
        }
    }

    public class TMatrix : BaseEntry
    {
        public TMatrix(double[,] values)
        {
            Values = values;
        }

        public double[,] Values { get; }

        public override string ToString()
        {
            return "[" + string.Join("; ", Enumerable.Range(0, Values.GetLength(0)).Select(row =>
                string.Join(" ", Enumerable.Range(0, Values.GetLength(1)).Select(column =>
                    Values[row, column].ToString(CultureInfo.InvariantCulture))))) + "]";
        }
    }

    /// <summary>
    /// An argument or result of an evaluation: holds its entry in obj.
    /// </summary>
    public class TNumber
    {
        public BaseEntry obj;

        public TNumber(BaseEntry obj)
        {
            this.obj = obj;
        }

        public TNumber(double value)
            : this(new TDouble(value))
        {
        }

        public static implicit operator TNumber(BaseEntry entry)
        {
            return new TNumber(entry);
        }

        public static explicit operator TMatrix(TNumber number)
        {
            return (TMatrix)number.obj;
        }
    }
}
