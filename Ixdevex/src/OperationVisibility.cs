/*
 * Holds a set of places where an operation may be shown, stored as bits in an int, with one bit
 * each for menu, context, toolbar, grid and form. The sourcePairs table pairs each bit with its
 * text. Parse hands that table to Utl, and ToString hands the value to Utl. Ints and strings
 * convert implicitly, so assigning an int passes through the constructor's range check, and
 * assigning a string passes through Parse.
 */
using System;

namespace Ixdevex {


[System.Diagnostics.DebuggerDisplay("{ToString()} ({ordinal})")]
[System.ComponentModel.TypeConverter(typeof(MultiValueConverter))]
public struct OperationVisibility : IMultiValue 
{
    public int ordinal;
	public int	Ordinal		{get{return ordinal;}	set{ordinal = value;}}
    public bool	IsCombinable{get{return true;}}
	public ISourcePair[] SourcePairs{get{return sourcePairs;}}

	public const int Empty	=	0x0;
	public const int Menu	=	0x1;
	public const int Context	=	0x2;
	public const int Toolbar	=	0x4;
	public const int Grid	=	0x8;
	public const int Form	=	0x10;
    /// <summary>
    /// This is the OR of every flag above (1|2|4|8|0x10 = 0x1f = 31), so every combination of them
    /// lies in 0..31.
    /// </summary>
    public const int TopValue = 0x1f;
				
	public static readonly SourcePair[] sourcePairs = 
	{
		new SourcePair( 	0x0	,     ""	),
		new SourcePair( 	0x1	,     "menu"	),
		new SourcePair( 	0x2	,     "context"	),
		new SourcePair( 	0x4	,     "toolbar"	),
		new SourcePair( 	0x8	,     "grid"	),
		new SourcePair( 	0x10	,     "form"	),
	};

	public class SourcePair : ISourcePair
	{
		OperationVisibility ordinal_; 
		public OperationVisibility ordinal{      get{return this.ordinal_;}}
		public int intOrdinal{      get{return (int)ordinal_;}}
		public IMultiValue multiValueOrdinal{get{return this.ordinal;}}
		private string text_; 
		public string text{get{return this.text_;}}
        
		internal SourcePair( int ordinal, string text)
		{
			this.text_ = text;
			// The cast uses the implicit int conversion, so each table entry passes the
			// constructor's range check.
			this.ordinal_ = (OperationVisibility)ordinal;
		}
	}

	public OperationVisibility(int ordinal)
	{
        // For example, Menu|Toolbar = 0x5 is accepted, while 0x20 or -1 throws.
        if(ordinal<0 || ordinal>TopValue) throw new ArgumentOutOfRangeException("ordinal", ordinal, "Invalid value for multi value struct");
		this.ordinal = ordinal;
	}

	public static implicit operator int(OperationVisibility val) {return val.ordinal;}
	public static implicit operator OperationVisibility(int ordinal) {return new OperationVisibility(ordinal);}

    public static explicit operator string(OperationVisibility val) { return val.ToString(); }
    public static implicit operator OperationVisibility(string input) { return Parse(input); }

    public override bool Equals( object val ) { return val is OperationVisibility && ((OperationVisibility)val).ordinal == this.ordinal; }
    /// <summary>
    /// The hash is the flag value itself, which agrees with Equals comparing only ordinal.
    /// </summary>
    public override int		GetHashCode()					{ return this.ordinal ; }

	public override string ToString() { return Utl.MultiValueText(this); }
	
	public static OperationVisibility Parse(string input) { return (OperationVisibility)Utl.ParseMultiValue(input, sourcePairs, true); }
}//OperationVisibility
				
}//namespace 
