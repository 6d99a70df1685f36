/*
 * Wraps one module kind as an integer from 0 to 7. Every path that creates a value through the
 * constructor checks that range. The value converts implicitly to and from int and from string.
 * The sourcePairs table pairs each ordinal with its display text, and its array index equals the
 * ordinal. Parse and ToString pass through Utl helpers that work with that table. IsCombinable is
 * false, so one value holds exactly one kind.
 */
using System.ComponentModel;
using Ixdevex;
using System;
using Ixdevex.Util;
using Ixdevex.Language;
using Ixdevex.UI;

namespace Ixdevex
{
	/// <summary>Why a function should be included in a given interface or in the code</summary>
	
	
	[TypeConverter( typeof( MultiValueConverter ) )]
	[System.Diagnostics.DebuggerDisplay("{ToString()} ({ordinal})")]
	public struct ModuleType : IMultiValue
	{

		/// <summary>Undefined requirement type</summary>
		public const int _undefined_ = 0;
		public const int StartUp = 1;
		public const int Controller = 2;
		public const int Model = 3;
		public const int DesktopUi = 4;
		public const int WebUi = 5;
		public const int MobileUi = 6;
		public const int Other = 7;
		/// <summary>
		/// Equals the upper bound of 7 that the constructor checks.
		/// </summary>
		public const int TopValue = 7;

		/// <summary>
		/// A default struct has ordinal 0, the _undefined_ kind with empty text.
		/// </summary>
		public int ordinal;
		
		public int Ordinal { get { return ordinal; } set { ordinal = value; } }

		public bool IsCombinable { get { return false; } }
		public ISourcePair[] SourcePairs { get { return sourcePairs; } }

		public class SourcePair : ISourcePair
		{
			public ModuleType ordinal { get { return ordinal_; } }

			public int intOrdinal { get { return ( int ) ordinal_; } }

			public IMultiValue multiValueOrdinal { get { return ( IMultiValue ) ordinal; } }

			public string text { get { return text_; } }

			internal SourcePair( int ordinal, string text )
			{
				text_ = text;
				// Goes through the implicit int operator and the constructor, so an entry outside
				// 0 to 7 would throw while the table is being built.
				ordinal_ = ( ModuleType ) ordinal;
			}

			private ModuleType ordinal_;
			private string text_;
		}


		public static readonly SourcePair[] sourcePairs = new SourcePair[]
		{
			new SourcePair( 0, "" ),
			new SourcePair( 1, "start up" ),
			new SourcePair( 2, "controller" ),
			new SourcePair( 3, "model" ),
			new SourcePair( 4, "desktop ui" ),
			new SourcePair( 5, "web ui" ),
			new SourcePair( 6, "mobile ui" ),
			new SourcePair( 7, "other" ),
		};

		public ModuleType( int ordinal )
		{
			// For example, 7 is accepted as Other, while 8 or -1 throws.
			if ( ordinal < 0 || ordinal > TopValue ) throw new System.ArgumentOutOfRangeException( "ordinal", ordinal, "Invalid value for multi value struct" );
			this.ordinal = ordinal;
		}
		public static implicit operator int( ModuleType val ) { return val.ordinal; }
		/// <summary>
		/// Every int cast is range-checked by the constructor, so it can throw.
		/// </summary>
		public static implicit operator ModuleType( int ordinal ) { return new ModuleType( ordinal ); }
		public static explicit operator string( ModuleType val ) { return val.ToString(); }
		public static implicit operator ModuleType( string input ) { return Parse( input ); }
		/// <summary>
		/// Only the ordinal is compared, which matches GetHashCode returning the ordinal.
		/// </summary>
		public override bool Equals( object val ) { return val is ModuleType && ( ( ModuleType ) val ).ordinal == ordinal; }
		public override int GetHashCode() { return ordinal; }
		public override string ToString() { return Utl.MultiValueText( this ); }
		public static ModuleType Parse( string input ) { return ( ModuleType ) Utl.ParseMultiValue( input, sourcePairs, false ); }
	}
}
