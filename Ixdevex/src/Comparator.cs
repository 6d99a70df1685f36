using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Ixdevex
{
	[TypeConverter(typeof(MultiValueConverter))]
	[DebuggerDisplay("{ToString()} ({ordinal})")]
	public struct Comparator : IMultiValue
	{
		public const int _undefined_ = 0;
		public const int Equal = 1;
		public const int NotEqual = 2;
		public const int GreaterThan = 3;
		public const int LessThan = 4;
		public const int GreaterOrEqual = 5;
		public const int LessOrEqual = 6;
		public const int Matches = 7;
		public const int Between = 8;
		public const int InSet = 9;
		public const int TopValue = 9;

		public int ordinal;
		/// <summary>
		/// Ordinal value for the object represented by this instance.
		/// </summary>
		public int Ordinal { get { return ordinal; } set { ordinal = value; } }
		/// <summary>
		/// If this instance of a Multivalue class can be combined with other values
		/// by the Utl.MakeCombination(...) method.
		/// </summary>
	    public bool IsCombinable { get { return false; } }
		/// <summary>
		/// Returns all SourcePairs for this type.
		/// </summary>
	    public ISourcePair[] SourcePairs { get { return sourcePairs; } }
		/// <summary>
		/// ctor
		/// </summary>
		/// <param name="ordinal">Ordinal value</param>
		public Comparator(int ordinal)
		{
			if(ordinal < 0 || ordinal > TopValue) throw new ArgumentOutOfRangeException("ordinal", ordinal, "Invalid value for multi value struct");
			this.ordinal = ordinal;
		}
		/// <summary>
		/// implicit operator int
		/// </summary>
		/// <param name="val"></param>
		public static implicit operator int(Comparator val) { return val.ordinal; }
		/// <summary>
		/// implicit operator from ordinal value
		/// </summary>
		/// <param name="ordinal"></param>
		public static implicit operator Comparator(int ordinal) { return new Comparator(ordinal); }
		/// <summary>
		/// explicit operator string
		/// </summary>
		/// <param name="val"></param>
		public static explicit operator string(Comparator val) { return val.ToString(); }
		/// <summary>
		/// implicit operator from string
		/// </summary>
		/// <param name="input"></param>
		public static implicit operator Comparator(string input) { return Parse(input); }
		/// <summary>
		/// Convenience: Similar to IComparable.Equals(...)
		/// </summary>
		public override bool Equals(Object val) { return (val is Comparator) && ((Comparator)val).ordinal == ordinal; }
		/// <summary>
		/// Convenience: Similar to IComparable.GetHashCode(...)
		/// </summary>
		public override int GetHashCode() { return ordinal; }
		/// <summary>
		/// Convenience: string equivalent of ordinal value
		/// </summary>
		public override string ToString() { return Utl.MultiValueText(this); }
		/// <summary>
		/// Parses a string input returning a Comparator instance or throw parsing exception
		/// </summary>
		public static Comparator Parse(string input)
		{
			return (Comparator)Utl.ParseMultiValue(input, sourcePairs, false);
		}
		/// <summary>
		/// For use only by the parser (integrated multi-value tokens)
		/// </summary>
		/// <param name="definition"></param>
		internal Comparator(string definition)
		{
			switch (definition)
			{
			case "=" : { ordinal = Equal; return; }
			case "!=": { ordinal = NotEqual; return; }
			case "<": { ordinal = LessThan; return; }
			case ">": { ordinal = GreaterThan; return; }
			case "<=": { ordinal = LessOrEqual; return; }
			case ">=": { ordinal = GreaterOrEqual; return; }
			case "matches": { ordinal = Matches; return; }
			default: { ordinal = _undefined_; return; }
			}
		}
		/// <summary>
		/// "Source pairs" contain all values that can be represented by this type in the source
		/// in addition to the ordinals (integers).
		/// </summary>
		public static readonly SourcePair[] sourcePairs = 
		{ 
			new SourcePair(_undefined_, ""), 
			new SourcePair(Equal, "equal"), 
			new SourcePair(NotEqual, "not equal"), 
			new SourcePair(GreaterThan, "greater than"), 
			new SourcePair(LessThan, "less than"), 
			new SourcePair(GreaterOrEqual, "greater or equal"), 
			new SourcePair(LessOrEqual, "less or equal"), 
			new SourcePair(Matches, "matches"), 
			new SourcePair(Between, "between"), 
			new SourcePair(InSet, "in set"), 
		};
		public class SourcePair : ISourcePair
		{
			private Comparator ordinal_;
			public Comparator ordinal { get { return this.ordinal_; } }
			public Int32 intOrdinal { get { return (Int32)this.ordinal_; } }
			public IMultiValue multiValueOrdinal { get { return ordinal; } }
			public String text { get { return this.text_; } }
			internal SourcePair(int ordinal, string text) { text_ = text; ordinal_ = (Comparator)ordinal;}
			private String text_;
		}
	}
	[DebuggerDisplay("{ToString()} ({ordinal})")]
	[TypeConverter(typeof(MultiValueConverter))]
	public struct BorderType : IMultiValue
	{
		public const int _undefined_ = 0;
		public const int None = 1;
		public const int Single = 2;
		public const int ThreeD = 3;
		public const int SingleContent = 4;
		public const int ThreeDContent = 5;
		public const int TopValue = 5;

		public int ordinal;
		/// <summary>
		/// Ordinal value for the object represented by this instance.
		/// </summary>
		public int Ordinal { get { return ordinal; } set { ordinal = value; } }
		/// <summary>
		/// If this instance of a Multivalue class can be combined with other values
		/// by the Utl.MakeCombination(...) method.
		/// </summary>
	    public bool IsCombinable { get { return false; } }
		/// <summary>
		/// Returns all SourcePairs for this type.
		/// </summary>
	    public ISourcePair[] SourcePairs { get { return sourcePairs; } }
		/// <summary>
		/// ctor
		/// </summary>
		/// <param name="ordinal">Ordinal value</param>
		public BorderType(int ordinal)
		{
			if(ordinal < 0 || ordinal > TopValue) throw new ArgumentOutOfRangeException("ordinal", ordinal, "Invalid value for multi value struct");
			this.ordinal = ordinal;
		}
		/// <summary>
		/// implicit operator int
		/// </summary>
		/// <param name="val"></param>
		public static implicit operator int(BorderType val) { return val.ordinal; }
		/// <summary>
		/// implicit operator from ordinal value
		/// </summary>
		/// <param name="ordinal"></param>
		public static implicit operator BorderType(int ordinal) { return new BorderType(ordinal); }
		/// <summary>
		/// explicit operator string
		/// </summary>
		/// <param name="val"></param>
		public static explicit operator string(BorderType val) { return val.ToString(); }
		/// <summary>
		/// implicit operator from string
		/// </summary>
		/// <param name="input"></param>
		public static implicit operator BorderType(string input) { return Parse(input); }
		/// <summary>
		/// Convenience: Similar to IComparable.Equals(...)
		/// </summary>
		public override bool Equals(Object val) { return (val is BorderType) && ((BorderType)val).ordinal == ordinal; }
		/// <summary>
		/// Convenience: Similar to IComparable.GetHashCode(...)
		/// </summary>
		public override int GetHashCode() { return ordinal; }
		/// <summary>
		/// Convenience: string equivalent of ordinal value
		/// </summary>
		public override string ToString() { return Utl.MultiValueText(this); }
		/// <summary>
		/// Parses a string input returning a BorderType instance or throw parsing exception
		/// </summary>
		public static BorderType Parse(string input)
		{
			return (BorderType)Utl.ParseMultiValue(input, sourcePairs, false);
		}
		/// <summary>
		/// "Source pairs" contain all values that can be represented by this type in the source
		/// in addition to the ordinals (integers).
		/// </summary>
		public static readonly SourcePair[] sourcePairs = 
		{ 
			new SourcePair(_undefined_, ""), 
			new SourcePair(None, "none"), 
			new SourcePair(Single, "single"), 
			new SourcePair(ThreeD, "three d"), 
			new SourcePair(SingleContent, "single content"), 
			new SourcePair(ThreeDContent, "three d content"), 
		};
		public class SourcePair : ISourcePair
		{
			private BorderType ordinal_;
			public BorderType ordinal { get { return this.ordinal_; } }
			public Int32 intOrdinal { get { return (Int32)this.ordinal_; } }
			public IMultiValue multiValueOrdinal { get { return ordinal; } }
			public String text { get { return this.text_; } }
			internal SourcePair(int ordinal, string text) { text_ = text; ordinal_ = (BorderType)ordinal;}
			private String text_;
		}
	}
}
