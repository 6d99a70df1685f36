/*
 * Represents a layout kind as an int ordinal, where each named value is its own power-of-two bit
 * and TopValue 127 is all seven bits together. Conversion from int goes through the range-checking
 * constructor. Text is produced and parsed by Utl helpers using the sourcePairs table. Placement
 * inclusion, extra height and suffix are chosen by matching the whole ordinal exactly, so a value
 * combining several bits falls to each helper's default.
 */
using System;

namespace Ixdevex {

[System.ComponentModel.TypeConverter( typeof( MultiValueConverter ) )]
[System.Diagnostics.DebuggerDisplay( "{ToString()} ({ordinal})" )]
public struct LayoutType : IMultiValue
{
    public class SourcePair : ISourcePair {
        LayoutType ordinal_;
        public LayoutType ordinal {
            get { return ordinal_; }
        }
        public int intOrdinal {
            get { return (int)ordinal_; }
        }
        public IMultiValue multiValueOrdinal {
            get { return (IMultiValue)ordinal; }
        }
        string text_;
        public string text {
            get { return text_; }
        }
        internal SourcePair( int ordinal, string text ) 
        {
            text_ = text;
            ordinal_ = (LayoutType)ordinal;
        }
    }

    internal const int DefaultLookupExtraHeight = 170;

    public const int Empty      = 0;
    public const int MainForm   = 1;
    public const int Form       = 2; 
    public const int Grid       = 4;  
    public const int Lookup     = 8;
    public const int Control    = 16;
    public const int BuiltIn    = 32;
    public const int Tree       = 64;
    public const int TopValue   = 127;

    public int ordinal;

    /// <summary>
    /// For example, Form|Grid (6) matches no case and returns true. MainForm includes a member only
    /// when its ActualQuantity exceeds 2. Lookup needs every Discriminative flag set, a DataClass
    /// as the member class, and a base type for which SpLikeParameterPossible holds.
    /// </summary>
    internal bool IncludePlacementFor( Member member ) {
        switch ( ordinal ) {
        case MainForm: // MainForm
            return member.ActualQuantity > 2;
        case Lookup: // Lookup
            DataClass dc = member.MemberClass as DataClass;
            return 
                member.FlagSet.AllSet( FlagSet.Discriminative ) &&
                dc != null &&
                dc.BaseDataType.SpLikeParameterPossible();
        }
        return true;
    }

    internal bool IsFormOrLookup {
        get { 
            // A combined value such as Form|Lookup (10) matches neither case and yields false.
            switch ( ordinal ) {
            case Form: case Lookup:
                return true;
            }
            return false;
        }
    }

    internal int ExtraHeight() {
        // Only an ordinal of exactly 8 gets the 170 extra; every other value, combined ones
        // included, gets 0.
        switch ( ordinal ) {
        case Lookup: return DefaultLookupExtraHeight;
        }
        return 0;
    }

    public string StandardSuffix() {
        // Empty and any combination of bits reach the final return and get an empty suffix, the
        // same as BuiltIn.
        switch ( ordinal ) {
        case Form: return " Form";
        case Grid: return " Grid";
        case Lookup: return " Lookup";
        case MainForm: return " Explorer";
        case BuiltIn: return string.Empty;
        case Control: return " Controls";
        case Tree: return " Tree";
        }
        return string.Empty;
    }

    public int Ordinal {
        get { return ordinal; }
        set { ordinal = value; }
    }
    public bool IsCombinable {
        get { return true; }
    }
    public ISourcePair[] SourcePairs {
        get { return sourcePairs; }
    }
    /// <summary>
    /// Pairs Empty and each single bit with its display text; SourcePairs exposes this same shared
    /// array.
    /// </summary>
    public static readonly SourcePair[] sourcePairs = new SourcePair[] { 
        new SourcePair( Empty, "" ),
        new SourcePair( MainForm, "main form" ), 
        new SourcePair( Form, "form" ), 
        new SourcePair( Grid, "grid"  ), 
        new SourcePair( Lookup, "lookup"  ), 
        new SourcePair( Control, "control"  ), 
        new SourcePair( BuiltIn, "built in"  ), 
        new SourcePair( Tree, "tree" ) 
    };
    public LayoutType( int ordinal ) {
        // Accepts 0 through 127 inclusive, so 128 or -1 throws.
        if ( ordinal < 0 || ordinal > TopValue ) 
            throw new ArgumentOutOfRangeException( "ordinal", ordinal, "Invalid value for multi value struct" );
        this.ordinal = ordinal;
    }

    public static implicit operator LayoutType( int ordinal ) {
        return new LayoutType( ordinal );
    }
    public static implicit operator int( LayoutType val ) {
        return val.ordinal;
    }

    public static explicit operator string( LayoutType val ) {
        return val.ToString();
    }
    public static implicit operator LayoutType( string input ) {
        return Parse( input );
    }

    public override bool Equals( object val ) {
        // Equality and the hash both use only the ordinal, so equal values always hash alike.
        return val is LayoutType && ((LayoutType)val).ordinal == ordinal;
    }
    public override int GetHashCode() {
        return ordinal;
    }

    public override string ToString() {
        return Utl.MultiValueText( this );
    }

    public static LayoutType Parse( string input ) {
        return (LayoutType)Utl.ParseMultiValue( input, sourcePairs, true );
    }
}

}
