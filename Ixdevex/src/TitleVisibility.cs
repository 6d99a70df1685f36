/*
 * TitleVisibility wraps an int ordinal from 0 to TopValue as a multi-value that cannot be
 * combined, and converts to and from int and string. Text comes from Utl.MultiValueText, and
 * parsing goes through Utl.ParseMultiValue against the sourcePairs table.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Ixdevex.Util;

namespace Ixdevex {
    [TypeConverter (typeof (Ixdevex.MultiValueConverter))]
    [DebuggerDisplay ("{ToString()} ({ordinal})")]
    public struct TitleVisibility : IMultiValue {
        public const int _undefined_ = 0;
        public const int NotVisible = 1;
        public const int WhenNotTabbed = 2;
        public const int AlwaysVisible = 3;
        /// <summary>
        /// The constructor's range check uses TopValue, so a new constant above 3 needs TopValue
        /// raised to match.
        /// </summary>
        public const int TopValue = 3;
        public int ordinal;
        public int Ordinal { get { return ordinal; } set { ordinal = value; } }
        public bool IsCombinable { get { return false; } }
        public ISourcePair [] SourcePairs { get { return sourcePairs; } }
        public TitleVisibility (int ordinal) {
            // For example, -1 or 4 throws, while 0 (_undefined_) is accepted.
            if ((ordinal < 0) || (ordinal > TopValue))
                throw new ArgumentOutOfRangeException ("ordinal", ordinal, "Invalid value for multi value struct");
            this.ordinal = ordinal;
        }
        // cast to int
        public static implicit operator int (TitleVisibility val) {
            return val.ordinal;
        }
        // cast from int
        public static implicit operator TitleVisibility (int ordinal) {
            // This conversion runs the constructor, so an assignment such as TitleVisibility v = 7
            // throws.
            return new TitleVisibility (ordinal);
        }

        // cast to string
        public static explicit operator string (TitleVisibility val) {
            return val.ToString ();
        }
        // cast from string
        public static implicit operator TitleVisibility (string input) {
            return Parse (input);
        }
        override public bool Equals (object val) {
            // Only the ordinal is compared, and val must be a boxed TitleVisibility, so a boxed
            // int 2 never equals WhenNotTabbed.
            return (val is TitleVisibility) && (((TitleVisibility)val).ordinal == ordinal);
        }
        override public int GetHashCode () {
            return ordinal;
        }

        override public string ToString () {
            return Utl.MultiValueText (this);
        }
        public static TitleVisibility Parse (string input) {
            return (TitleVisibility)Utl.ParseMultiValue (input, sourcePairs, false);
        }
        /// <summary>
        /// Each entry pairs an ordinal with its text, and the empty text belongs to _undefined_.
        /// </summary>
        public static readonly SourcePair [] sourcePairs = {
            new SourcePair (0, ""),
            new SourcePair (1, "not visible"),
            new SourcePair (2, "when not tabbed"),
            new SourcePair (3, "always visible"),
        };
        public class SourcePair : ISourcePair {
            TitleVisibility ordinal_;
            string text_;
            public TitleVisibility ordinal { get { return ordinal_; } }
            public int intOrdinal { get { return (int)ordinal_; } }
            public IMultiValue multiValueOrdinal { get { return ordinal; } }
            public string text { get { return text_; } }
            internal SourcePair (int ordinal, string text) {
                this.text_ = text;
                // This cast goes through the checking constructor, so an entry whose ordinal is
                // out of range throws while the static table is built.
                this.ordinal_ = (TitleVisibility)ordinal;
            }
        }
    }
}
