/*
 * Represents where a pane sits in its parent: one side of a split (left or right, above or
 * below), the centre of a three-way split, or a tab of a tabbed pane. It is a small integer ordinal
 * that converts to and from int and string like the other multi-value structs; a default instance
 * has ordinal 0, _undefined_.
 */
using System;
using System.ComponentModel;

namespace Ixdevex {
[TypeConverter( typeof( MultiValueConverter ) )]
[System.Diagnostics.DebuggerDisplay( "{ToString()} ({ordinal})" )]
public struct PaneType : IMultiValue {
  // === Persisted fields ===
  public int ordinal;

  // ====================================================================
  // == Generic informational accessors (dynamic,no external effects) ==
  // ====================================================================
  /// <summary>A side or the centre of a split.</summary>
  public bool IsSplit { get { return ordinal >= Left && ordinal <= Below; } }
  /// <summary>Above or below: the panes are stacked, with a horizontal splitter between them.</summary>
  public bool IsHorizontal { get { return ordinal == Above || ordinal == Below; } }
  /// <summary>Left or right: the panes are side by side, with a vertical splitter between them.</summary>
  public bool IsVertical { get { return ordinal == Left || ordinal == Right; } }
  public bool IsTopOrLeft { get { return ordinal == Left || ordinal == Above; } }
  /// <summary>The other side of the same split; the centre and a tab stay as they are.</summary>
  public PaneType Opposite {
    get {
      switch( ordinal ) {
      case Left: return Right;
      case Right: return Left;
      case Above: return Below;
      case Below: return Above;
      default: return this;
      }
    }
  }

  // ===========================================
  // == Members of IMultiValue providing view ==
  // ===========================================
  public int Ordinal {
    get { return ordinal; }
    set { ordinal = value; }
  }
  public bool IsCombinable { get { return false; } }

  // ===========================================================================
  // == Private static members providing conversions and other TypeConverter ==
  // ===========================================================================
  public static readonly PaneType.SourcePair[] sourcePairs = new PaneType.SourcePair[] {
    new PaneType.SourcePair( _undefined_ , "" ),
    new PaneType.SourcePair( Left , "left" ),
    new PaneType.SourcePair( Right , "right" ),
    new PaneType.SourcePair( Centre , "centre" ),
    new PaneType.SourcePair( Above , "above" ),
    new PaneType.SourcePair( Below , "below" ),
    new PaneType.SourcePair( Tab , "tab" ),
  };
  public ISourcePair[] SourcePairs { get { return sourcePairs; } }

  // =====================
  // == Numeric values  ==
  // =====================
  public const int _undefined_ = 0;
  public const int Left = 1;
  public const int Right = 2;
  public const int Centre = 3;
  public const int Above = 4;
  public const int Below = 5;
  public const int Tab = 6;
  public const int TopValue = Tab;

  // ===========================================================================
  // == Typecasting and validation                                            ==
  // ===========================================================================
  public PaneType( int ordinal ) {
    if( ordinal < 0 || ordinal > TopValue) throw new ArgumentOutOfRangeException( "ordinal", ordinal, "Invalid value for multi value struct" );
    this.ordinal = ordinal;
  }

  public static implicit operator int( PaneType val ) {
    return val.ordinal;
  }

  public static implicit operator PaneType( int ordinal ) {
    return new PaneType( ordinal );
  }

  public static explicit operator string( PaneType val ) {
    return val.ToString();
  }

  public static implicit operator PaneType( string input ) {
    return PaneType.Parse( input );
  }

  // ===========================================================================
  // == Standard overloads                                                    ==
  // ===========================================================================
  public override bool Equals(object val) {
    return val is PaneType &&  ((PaneType)val).ordinal == this.ordinal;
  }

  public override int GetHashCode() { return ordinal; }

  public override string ToString() {
    return Utl.MultiValueText( this );
  }
  // TYPECONVERTER
  public static PaneType Parse( string input ) {
    return (PaneType) Utl.ParseMultiValue( input, sourcePairs, false );
  }

  // Pair: nested class represents the juncture between an ordinal value
  // and a text string.
  // ------------------------------------------------------------------
  public class SourcePair: ISourcePair {
    internal SourcePair( int ordinal, string text ){
      this.text_ = text;
      this.ordinal_ = (PaneType)ordinal;
    }

    private PaneType ordinal_;
    public PaneType ordinal { get { return ordinal_; } }
    public int intOrdinal { get { return (int)this.ordinal_; } }
    public IMultiValue multiValueOrdinal { get { return ordinal; } }

    private string text_;
    public string text { get { return text_; } }
  }

}
}
