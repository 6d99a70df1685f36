/*
 * Represents an item quantity as a small integer ordinal that converts to and from int and string.
 * The constructor accepts only ordinals from 0 to TopValue, and the implicit int conversion and
 * SourcePair go through it, so those paths are range-checked. The sourcePairs table links each
 * ordinal to its text, and Parse and ToString use it through Utl helpers. A default instance has
 * ordinal 0, which is _undefined_.
 */
using System;
using System.ComponentModel;
using Ixdevex.UI;

namespace Ixdevex {
[TypeConverter( typeof( MultiValueConverter ) )]
[System.Diagnostics.DebuggerDisplay( "{ToString()} ({ordinal})" )]
public struct ItemQuantity : IMultiValue {
  // === Persisted fields ===
  public int ordinal;

  // ====================================================================
  // == Generic informational accessors (dynamic,no external effects) ==
  // ====================================================================
  public bool IsCollection { get { return ordinal == Several || ordinal == Many; } }
  
  
  // ===========================================
  // == Members of IMultiValue providing view ==
  // ===========================================
  public int Ordinal {
    get { return ordinal; }
    // Unlike the constructor, this setter stores any value without a range check.
    set { ordinal = value; }
  }
  public bool IsCombinable { get { return false; } }

  // ===========================================================================
  // == Private static members providing conversions and other TypeConverter ==
  // ===========================================================================
  public static readonly ItemQuantity.SourcePair[] sourcePairs = new ItemQuantity.SourcePair[] {
    new ItemQuantity.SourcePair( _undefined_ , "" ),
    new ItemQuantity.SourcePair( None , "none" ),
    new ItemQuantity.SourcePair( One , "one" ),
    new ItemQuantity.SourcePair( Several , "several" ),
    new ItemQuantity.SourcePair( Many , "many" ),
    new ItemQuantity.SourcePair( Selected, "selected" ),
  };
  public ISourcePair[] SourcePairs { get { return sourcePairs; } }

  // =====================
  // == Numeric values  ==
  // =====================
  public const int _undefined_ = 0;
  public const int None = 1;
  public const int One = 2;
  public const int Several = 3;
  public const int Many = 4;
  public const int Selected = 5;
  public const int TopValue = Selected;

  // ===========================================================================
  // == Typecasting and validation                                            ==
  // ===========================================================================
  public ItemQuantity( int ordinal ) {
    // For example, 5 (Selected) is accepted, while 6 or -1 throws.
    if( ordinal < 0 || ordinal > TopValue) throw new ArgumentOutOfRangeException( "ordinal", ordinal, "Invalid value for multi value struct" );
    this.ordinal = ordinal;
  }
  
  public static implicit operator int( ItemQuantity val ) {
    return val.ordinal;
  }
  
  public static implicit operator ItemQuantity( int ordinal ) {
    // This goes through the constructor, so an out-of-range int throws here as well.
    return new ItemQuantity( ordinal );
  }
  
  public static explicit operator string( ItemQuantity val ) {
    return val.ToString();
  }
  
  public static implicit operator ItemQuantity( string input ) {
    // Parsing matches the input against the texts in sourcePairs.
    return ItemQuantity.Parse( input );
  }
  
  // ===========================================================================
  // == Standard overloads                                                    ==
  // ===========================================================================
  public override bool Equals(object val) { 
    // Equality depends only on the ordinal, and the hash code is the ordinal itself, so the two
    // stay consistent.
    return val is ItemQuantity &&  ((ItemQuantity)val).ordinal == this.ordinal;
  }

  public override int GetHashCode() { return ordinal; }

  public override string ToString() {
    return Utl.MultiValueText( this );
  }
  // TYPECONVERTER
  public static ItemQuantity Parse( string input ) {
    return (ItemQuantity) Utl.ParseMultiValue( input, sourcePairs, false );
  }

  // Pair: nested class represents the juncture between an ordinal value
  // and a text string.
  // ------------------------------------------------------------------ 
  public class SourcePair: ISourcePair {
    internal SourcePair( int ordinal, string text ){
      this.text_ = text;
      // The cast uses the implicit int conversion, so each table entry is range-checked when the
      // table is built.
      this.ordinal_ = (ItemQuantity)ordinal;
    }
        
    private ItemQuantity ordinal_;
    public ItemQuantity ordinal { get { return ordinal_; } }
    public int intOrdinal { get { return (int)this.ordinal_; } }
    public IMultiValue multiValueOrdinal { get { return ordinal; } }
    
    private string text_;
    public string text { get { return text_; } } 
  }

}
}
