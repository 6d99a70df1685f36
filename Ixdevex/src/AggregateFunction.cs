/*
 * Holds one aggregate function as an int ordinal from 0 to 7 in a struct, with conversions to and
 * from int and text. The sourcePairs table links each ordinal to its text. ToString and Parse both
 * go through Utl with this struct or that table, so the constants, the table and the range check
 * in the constructor must stay in step.
 */
namespace Ixdevex
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    [DebuggerDisplay("{ToString()} ({ordinal})")]
    [TypeConverter(typeof(MultiValueConverter))]
    public struct AggregateFunction : IMultiValue
    {
        public const int _undefined_ = 0;
        public const int Count = 1;
        public const int Mean = 2;
        public const int Sum = 3;
        public const int Minimum = 4;
        public const int Maximum = 5;
        public const int Deviation = 6;
        public const int Variance = 7;
		/// <summary>
		/// Equals Variance, the highest valid ordinal, which is the upper bound the constructor
		/// checks.
		/// </summary>
		public const int TopValue = 7;

        /// <summary>
        /// Public field, so a value set directly bypasses the constructor's range check; a default
        /// struct holds 0, which is _undefined_.
        /// </summary>
        public int ordinal;
        public int Ordinal
        {
            get                         {   return ordinal;                         }
            set                         {   ordinal = value;                        }
        }
        public bool IsCombinable
        {   get { return false; }
        }
        // The array of source pairs must be statically initialised, and this ensures it is initialised first.
        // It might also help if there were a reference to these source pairs in the substituted class.
        public static readonly SourcePair[] sourcePairs =
        {
            new SourcePair(_undefined_, ""),
            new SourcePair(Count, "count"),
            new SourcePair(Mean, "mean"),
            new SourcePair(Sum, "sum"),
            new SourcePair(Minimum, "minimum"),
            new SourcePair(Maximum, "maximum"),
            new SourcePair(Deviation, "deviation"),
            new SourcePair(Variance, "variance"),
        };
        public ISourcePair[] SourcePairs
        {   get { return sourcePairs; }
        }
        public AggregateFunction(int ordinal)
        {
            // Ordinals outside 0 to 7 are rejected; e.g. new AggregateFunction(8) throws, and so
            // does the implicit conversion from int, which calls this constructor.
            if (ordinal < 0 || ordinal > TopValue) throw new ArgumentOutOfRangeException("ordinal", ordinal, "Invalid value for multi value struct");
            this.ordinal = ordinal;
        }
        public static implicit operator int(AggregateFunction val)
        {
            return val.ordinal;
        }
        public static implicit operator AggregateFunction(int ordinal)
        {
            return new AggregateFunction(ordinal);
        }
        public static explicit operator string(AggregateFunction val)
        {
            return val.ToString();
        }
        public static implicit operator AggregateFunction(string input)
        {
            return Parse(input);
        }
        public override bool Equals(object val)
        	{
				// Two values are equal when their ordinals match; an object of any other type,
				// including a boxed int, is never equal.
				return val is AggregateFunction && ((AggregateFunction)val).ordinal == this.ordinal;
        	}
        public override int GetHashCode()
        {
            // The ordinal serves as the hash, which keeps it consistent with Equals.
            return this.ordinal;
        }
        public override string ToString()
        {
            return Utl.MultiValueText(this);
        }
        /// <summary>
        /// Looks the text up in sourcePairs through Utl.ParseMultiValue; the implicit conversion
        /// from string calls this, so assigning text to an AggregateFunction parses it.
        /// </summary>
        public static AggregateFunction Parse(string input)
        {   return (AggregateFunction)Utl.ParseMultiValue(input, sourcePairs, false);
        }
        public class SourcePair : ISourcePair
        {
            private AggregateFunction ordinal_;
            private string text_;
            public AggregateFunction ordinal
            {   get { return ordinal_; }
            }
            public int intOrdinal
            {   get { return (int)ordinal_; }
            }
            public IMultiValue multiValueOrdinal
            {   get { return ordinal; }
            }
            public string text
            {   get { return text_; }
            }
            internal SourcePair(int ordinal, string text)
            {
                text_ = text;
                // The cast runs the constructor, so a pair with an ordinal outside 0 to 7 would
                // throw while the static table is being built.
                ordinal_ = (AggregateFunction)ordinal;
            }
        }
    }
}
