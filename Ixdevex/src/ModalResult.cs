#region using statements  // (don't remove this line)
//  Use this region to add using statements
using System;
using System.ComponentModel;

using Ixdevex;
#endregion

namespace Ixdevex {
	#region prolog // (don't remove this line)
	//  Use this region for comments and notations
	//  that should appear at the head of the file
	#endregion

	#region class RenumberConfig
	#endregion

	#region class ModalResult
	[System.Diagnostics.DebuggerDisplay("{ToString()} ({ordinal})")]
	[TypeConverter(typeof(MultiValueConverter))]
	public struct ModalResult : IMultiValue {
		/// <summary>
		/// SourcePair binds one flag value to its display text; the sourcePairs table built from it
		/// is what Parse hands to Utl.ParseMultiValue and what SourcePairs exposes.
		/// </summary>
		public class SourcePair : ISourcePair {
			public ModalResult ordinal {
				get {return ordinal_;}
			}
			public int intOrdinal {
				get {return (int) ordinal_;}
			}
			public IMultiValue multiValueOrdinal {
				get {return ordinal;}
			}
			public string text {
				get {return text_;}
			}
			internal SourcePair(int ordinal, string text) {
				text_ = text;
				ordinal_ = (ModalResult) ordinal;
			}
			ModalResult ordinal_;
			string      text_;
		}
		/// <summary>
		/// Values are bit flags: the outcome bits Positive, Negative and Neutral are covered by
		/// outcomeMask (7), and the three button bits are covered by buttonMask (16+32+64 = 112).
		/// Error (8) lies in neither mask.
		/// </summary>
		public    const int    Empty          = 0;
		public    const int    Positive       = 1;
		public    const int    Negative       = 2;
		public    const int    Neutral        = 4;
		public    const int    Error          = 8;
		public    const int    ButtonOne      = 16;
		public    const int    ButtonTwo      = 32;
		public    const int    ButtonThree    = 64;
		/// <summary>
		/// TopValue is every flag set (1+2+4+8+16+32+64 = 127), so it is the largest ordinal the
		/// constructor accepts.
		/// </summary>
		public    const int    TopValue       = 127;
		private   const int    buttonMask     = 112;
		private   const int    outcomeMask    = 7;
		/// <summary>
		/// A default-constructed struct skips the range check and has ordinal 0, which equals
		/// Empty.
		/// </summary>
		public    int          ordinal;
		public int Ordinal {
			get      {return ordinal;}
			set      {ordinal = value;}
		}
		public bool IsCombinable {
			get      {return true;}
		}
		public ISourcePair[] SourcePairs {
			get      {return sourcePairs;}
		}
		public static readonly SourcePair[] sourcePairs = {
			new SourcePair(Empty,       ""),
			new SourcePair(Positive,    "positive"),
			new SourcePair(Negative,    "negative"),
			new SourcePair(Neutral,     "neutral"),
			new SourcePair(Error,       "error"),
			new SourcePair(ButtonOne,   "button one"),
			new SourcePair(ButtonTwo,   "button two"),
			new SourcePair(ButtonThree, "button three")
		};
		/// <summary>
		/// Any combination in 0..127 is accepted, including mixed outcomes such as
		/// Positive|Negative (3); only negative or larger values throw.
		/// </summary>
		public ModalResult(int ordinal) {
			if (ordinal < 0 | ordinal > TopValue)
				throw new ArgumentOutOfRangeException("ordinal", ordinal, "Invalid value for multi value struct");
			this.ordinal = ordinal;
		}
		public static implicit operator int(ModalResult val) {
			return val.ordinal;
		}
		/// <summary>
		/// Going through the constructor means an implicit cast from an out-of-range int throws
		/// ArgumentOutOfRangeException at the assignment.
		/// </summary>
		public static implicit operator ModalResult(int ordinal) {
			return new ModalResult(ordinal);
		}
		public static explicit operator string(ModalResult val) {
			return val.ToString();
		}
		/// <summary>
		/// Assigning a string runs Parse, so text that fails to parse fails at the assignment
		/// rather than later.
		/// </summary>
		public static implicit operator ModalResult(string input) {
			return Parse(input);
		}
		/// <summary>
		/// Equality and the hash both use only ordinal, so equal values always hash alike.
		/// </summary>
		public override bool Equals(object val) {
			return val is ModalResult && ((ModalResult) val).ordinal == ordinal;
		}
		public override int GetHashCode() {
			return ordinal;
		}
		public override string ToString() {
			return Utl.MultiValueText(this);
		}
		public static ModalResult Parse(string input) {
			return (ModalResult) Utl.ParseMultiValue(input, sourcePairs, true);
		}
		#region Member Methods
	    public bool IsPositive {
	        get { return (ordinal & Positive) == 0 ? false : true; }
	    }
	    public bool IsNegative {
	        get { return (ordinal & Negative) == 0 ? false : true; }
	    }
	    public bool IsNeutral {
	        get { return (ordinal & Neutral) == 0 ? false : true; }
	    }
	    public bool IsError {
	        get { return (ordinal & Error) == 0 ? false : true; }
	    }
	    public bool IsNotPositive {
	        get { return (ordinal & Positive) == 0; }
	    }
	    /// <summary>
	    /// Keeps only the button bits: ordinal 33 (ButtonTwo|Positive) gives 32.
	    /// </summary>
	    public ModalResult Buttons {
	        get { return (ModalResult) (ordinal & buttonMask); }
	    }
	    /// <summary>
	    /// Keeps only the outcome bits: ordinal 33 gives 1, and ordinal 9 (Error|Positive) also
	    /// gives 1 because Error is masked out.
	    /// </summary>
	    public ModalResult Outcome {
	        get { return (ModalResult) (ordinal & outcomeMask); }
	    }
		#endregion
	}
	#endregion
}
