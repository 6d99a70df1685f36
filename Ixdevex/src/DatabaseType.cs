/*
 * Represents the kind of database engine as a small integer ordinal that converts to and from int
 * and string. Database.Commander chooses the commander that writes the SQL for the engine by this
 * value. A default instance has ordinal 0, which is _undefined_.
 */
using System;
using System.ComponentModel;
using Ixdevex.UI;

namespace Ixdevex {
[TypeConverter( typeof( MultiValueConverter ) )]
[System.Diagnostics.DebuggerDisplay( "{ToString()} ({ordinal})" )]
public struct DatabaseType : IMultiValue {
  // === Persisted fields ===
  public int ordinal;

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
  public static readonly DatabaseType.SourcePair[] sourcePairs = new DatabaseType.SourcePair[] {
    new DatabaseType.SourcePair( _undefined_ , "" ),
    new DatabaseType.SourcePair( MySql , "MySQL" ),
    new DatabaseType.SourcePair( Sql7 , "SQL Server 7" ),
    new DatabaseType.SourcePair( Sql2000 , "SQL Server 2000" ),
    new DatabaseType.SourcePair( Sql2005 , "SQL Server 2005" ),
  };
  public ISourcePair[] SourcePairs { get { return sourcePairs; } }

  // =====================
  // == Numeric values  ==
  // =====================
  public const int _undefined_ = 0;
  public const int MySql = 1;
  public const int Sql7 = 2;
  public const int Sql2000 = 3;
  public const int Sql2005 = 4;
  public const int TopValue = Sql2005;

  // ===========================================================================
  // == Typecasting and validation                                            ==
  // ===========================================================================
  public DatabaseType( int ordinal ) {
    if( ordinal < 0 || ordinal > TopValue) throw new ArgumentOutOfRangeException( "ordinal", ordinal, "Invalid value for multi value struct" );
    this.ordinal = ordinal;
  }

  public static implicit operator int( DatabaseType val ) {
    return val.ordinal;
  }

  public static implicit operator DatabaseType( int ordinal ) {
    return new DatabaseType( ordinal );
  }

  public static explicit operator string( DatabaseType val ) {
    return val.ToString();
  }

  public static implicit operator DatabaseType( string input ) {
    return DatabaseType.Parse( input );
  }

  // ===========================================================================
  // == Standard overloads                                                    ==
  // ===========================================================================
  public override bool Equals(object val) {
    return val is DatabaseType &&  ((DatabaseType)val).ordinal == this.ordinal;
  }

  public override int GetHashCode() { return ordinal; }

  public override string ToString() {
    return Utl.MultiValueText( this );
  }
  // TYPECONVERTER
  public static DatabaseType Parse( string input ) {
    return (DatabaseType) Utl.ParseMultiValue( input, sourcePairs, false );
  }

  // Pair: nested class represents the juncture between an ordinal value
  // and a text string.
  // ------------------------------------------------------------------
  public class SourcePair: ISourcePair {
    internal SourcePair( int ordinal, string text ){
      this.text_ = text;
      this.ordinal_ = (DatabaseType)ordinal;
    }

    private DatabaseType ordinal_;
    public DatabaseType ordinal { get { return ordinal_; } }
    public int intOrdinal { get { return (int)this.ordinal_; } }
    public IMultiValue multiValueOrdinal { get { return ordinal; } }

    private string text_;
    public string text { get { return text_; } }
  }

}
}
