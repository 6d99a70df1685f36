/*
 * How far an allowance reaches: unlimited, the route is the full list of objects; simple or
 * complex, it is the chain of objects that the access string names. A small integer ordinal that
 * converts to and from int and string, like the other enumerated data classes.
 */
using System;
using System.ComponentModel;
using Ixdevex.UI;

namespace Ixdevex {
/// <summary>
/// MultiValueConverter lets property grids and other TypeConverter users turn this struct to and
/// from text.
/// </summary>
[TypeConverter( typeof( MultiValueConverter ) )]
[System.Diagnostics.DebuggerDisplay( "{ToString()} ({ordinal})" )]
public struct RecursionType : IMultiValue {
  /// <summary>
  /// The Ordinal setter assigns without the range check that the constructor makes.
  /// </summary>
  public int ordinal;

  public int Ordinal {
    get { return ordinal; }
    set { ordinal = value; }
  }
  /// <summary>
  /// false: a value is a single choice from the list, not a combination of values.
  /// </summary>
  public bool IsCombinable { get { return false; } }

  /// <summary>
  /// Pairs each ordinal with its text; Parse matches input against these texts. Each pair converts
  /// its int through the implicit operator, so every entry is range-checked.
  /// </summary>
  public static readonly RecursionType.SourcePair[] sourcePairs = new RecursionType.SourcePair[] {
    new RecursionType.SourcePair( Unlimited , "unlimited" ),
    new RecursionType.SourcePair( Simple , "simple" ),
    new RecursionType.SourcePair( Complex , "complex" ),
  };
  public ISourcePair[] SourcePairs { get { return sourcePairs; } }

  public const int Unlimited = 0;
  public const int Simple = 1;
  public const int Complex = 2;
  /// <summary>
  /// The constructor accepts 0 up to TopValue; a new value added after Complex must move TopValue
  /// as well.
  /// </summary>
  public const int TopValue = Complex;

  public RecursionType( int ordinal ) {
    // For example, 3 or -1 throws ArgumentOutOfRangeException.
    if( ordinal < 0 || ordinal > TopValue) throw new ArgumentOutOfRangeException( "ordinal", ordinal, "Invalid value for multi value struct" );
    this.ordinal = ordinal;
  }

  public static implicit operator int( RecursionType val ) {
    return val.ordinal;
  }

  /// <summary>
  /// Converting an int always goes through the constructor, so out-of-range numbers throw here too.
  /// </summary>
  public static implicit operator RecursionType( int ordinal ) {
    return new RecursionType( ordinal );
  }

  public static explicit operator string( RecursionType val ) {
    return val.ToString();
  }

  /// <summary>
  /// A string converts implicitly by parsing against sourcePairs.
  /// </summary>
  public static implicit operator RecursionType( string input ) {
    return RecursionType.Parse( input );
  }

  /// <summary>
  /// Two values are equal exactly when their ordinals are equal, and GetHashCode returns that
  /// ordinal, so equal values hash alike.
  /// </summary>
  public override bool Equals(object val) {
    return val is RecursionType &&  ((RecursionType)val).ordinal == this.ordinal;
  }

  public override int GetHashCode() { return ordinal; }

  public override string ToString() {
    return Utl.MultiValueText( this );
  }
  public static RecursionType Parse( string input ) {
    return (RecursionType) Utl.ParseMultiValue( input, sourcePairs, false );
  }

  /// <summary>
  /// Exposes one entry of sourcePairs as the struct, as a plain int and as an IMultiValue.
  /// </summary>
  public class SourcePair: ISourcePair {
    internal SourcePair( int ordinal, string text ){
      this.text_ = text;
      this.ordinal_ = (RecursionType)ordinal;
    }

    private RecursionType ordinal_;
    public RecursionType ordinal { get { return ordinal_; } }
    public int intOrdinal { get { return (int)this.ordinal_; } }
    public IMultiValue multiValueOrdinal { get { return ordinal; } }

    private string text_;
    public string text { get { return text_; } }
  }

}
}
