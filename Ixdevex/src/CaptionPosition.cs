/*
 * Wraps an int naming where a caption sits: the plain sequential values 0 to 4, not flags, so only
 * one position is held at a time. Range checking, parsing and text mapping work through the
 * sourcePairs table and the Utl helpers, as in the other multi-value structs.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Ixdevex
{
    [TypeConverter(typeof(MultiValueConverter)), DebuggerDisplay("{ToString()} ({ordinal})")]
    public struct CaptionPosition : IMultiValue
    {
        public const int _undefined_ = 0;
        public const int CloseAligned = 1;
        public const int FarAligned = 2;
        public const int Above = 3;
        public const int Below = 4;
        /// <summary>
        /// TopValue equals Below, the last value, so the constructor accepts 0 to 4 only; for
        /// example 5 throws ArgumentOutOfRangeException.
        /// </summary>
        public const int TopValue = 4;
        public static readonly SourcePair[] sourcePairs = new[] {
            new SourcePair(_undefined_, ""),
            new SourcePair(CloseAligned, "close aligned"),
            new SourcePair(FarAligned, "far aligned"),
            new SourcePair(Above, "above"),
            new SourcePair(Below, "below")
        };

        public class SourcePair : ISourcePair
        {
            CaptionPosition ordinal_;
            string text_;

            #region members

            public CaptionPosition ordinal { get { return ordinal_; } }
            public int intOrdinal { get { return (int)ordinal_; } }
            public IMultiValue multiValueOrdinal { get { return ordinal; } }
            public string text { get { return text_; } }

            #endregion

            internal SourcePair(int ordinal, string text) 
            {
                this.text_ = text; this.ordinal_ = (CaptionPosition)ordinal; 
            }
        }

        #region IMultiValue members

        /// <summary>
        /// Setting the field or Ordinal directly skips the constructor's range check;
        /// default(CaptionPosition) holds _undefined_.
        /// </summary>
        public int ordinal;
        public int Ordinal { get { return ordinal; } set { ordinal = value; } }
        /// <summary>
        /// False, matching the false that Parse passes to Utl.ParseMultiValue; the values are
        /// consecutive rather than separate bits, so CloseAligned | FarAligned would give 3, which
        /// is Above.
        /// </summary>
        public bool IsCombinable { get { return false; } }
        public ISourcePair[] SourcePairs { get { return sourcePairs; } }
        #endregion

        /// <summary>
        /// True for the two aligned positions, 1 and 2; Above, Below and _undefined_ give false.
        /// </summary>
        internal bool IsAlongside()
        {
            return ordinal == CloseAligned || ordinal == FarAligned;
        }


        #region conversions
        public CaptionPosition(int ordinal)
        {
            if (ordinal < 0 || ordinal > TopValue) throw new ArgumentOutOfRangeException("ordinal", ordinal, "Invalid value for multi value struct");
            this.ordinal = ordinal;
        }
        // implicit conversions
        public static implicit operator int(CaptionPosition val) { return val.ordinal; }
        public static implicit operator CaptionPosition(int ordinal) { return new CaptionPosition(ordinal); }
        public static explicit operator string(CaptionPosition val) { return val.ToString(); }
        public static implicit operator CaptionPosition(String input) { return Parse(input); }
        #endregion

        #region  System.Object overrides

        /// <summary>
        /// Compares ordinals only, and GetHashCode returns the same int.
        /// </summary>
        public override bool Equals(System.Object val)
        {
            return (val is CaptionPosition && ((CaptionPosition)val).ordinal == this.ordinal);
        }
        public override int GetHashCode()
        {
            return ordinal;
        }
        public override String ToString()
        {
            return Utl.MultiValueText(this);
        }

        public static CaptionPosition Parse(string input)
        {
            return (CaptionPosition)Utl.ParseMultiValue(input, sourcePairs, false);
        }
        #endregion
    }
}
