/*
 * Wraps an int in which each data type of the program is one power-of-two flag, so a single type
 * and an OR'd set of types fit in the same value. Values come in through the int constructor,
 * which checks the range, or through the string conversion, which hands the text and the
 * sourcePairs table to Utl.ParseMultiValue. ToString goes back out through Utl.MultiValueText.
 * Per-type queries map a single flag to its CLR type, C# type name, reader method name, default,
 * range, parse routine and format string. The family tests and CompatibleType work by masking the
 * ordinal against the set constants.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using Ixdevex.Language;
using Ixdevex.UI;

namespace Ixdevex
{
    [TypeConverter(typeof(MultiValueConverter)), DebuggerDisplay("{ToString()} ({ordinal})")]
	public struct BaseDataType : IMultiValue
	{
		/// <summary>
		/// Empty is 0, the only value with no flag bit set; it is also what default(BaseDataType)
		/// holds, since a struct's default has ordinal 0 without passing through the constructor.
		/// </summary>
		public const int Empty = 0;
        
        // primitive intrinsic datatypes

		public const int Boolean = 1; 
		public const int Byte = 2;  // C# unsigned

		public const int ShortInteger = 4; // 16 bit integer
		public const int Integer = 8; // 32 bit integer
		public const int LongInteger = 16; // 64 bit integer

		public const int Float = 32; // single precision floating point number
		public const int DoubleFloat = 64; // double precision floating point number
		public const int Decimal = 128; // fixed point correct to ~28 significant digits

		public const int CurrencyAmount = 256;

		public const int Datetime = 512;

		public const int Text = 1024;
		public const int LongText = 2048;
        public const int CoercedText = 4096;

		public const int Reference = 8192;
		
		public const int Binary = 16384; // byte array
		public const int LongBinary = 32768; // byte array

		public const int Enumerated = 65536; // a list of possible values
		public const int Combinable = 131072; // a multivalue enum 
		public const int Image = 262144;
		public const int Font = 524288;
		public const int Colour = 1048576;
		/// <summary>
		/// BaseDataType_ is the highest flag, 2^21; SystemType maps it to BaseDataType itself.
		/// </summary>
		public const int BaseDataType_ = 2097152;
		/// <summary>
		/// TopValue is 2 * 2097152 - 1, every flag from Boolean to BaseDataType_ set at once, so
		/// the constructor accepts any combination of flags but nothing above them.
		/// </summary>
		public const int TopValue = 4194303;


		/// <summary>
		/// Each set ORs the flags of one family, and the Is... tests below AND the ordinal with a
		/// set and check for a non-zero result. For example NumericSet is 2+4+8+16+32+64+128+256 =
		/// 510, so Integer (8) gives 8 &amp; 510 = 8 and counts as numeric, while Text (1024) gives
		/// 0.
		/// </summary>
		public const int NumericSet = Byte | ShortInteger | Integer | LongInteger | Float | DoubleFloat | Decimal | CurrencyAmount;
    	public const int IntegralSet = Byte | ShortInteger | Integer | LongInteger;
    	public const int FloatingSet = Float | DoubleFloat;
    	public const int FixedSet = Decimal | CurrencyAmount;
		public const int TextSet = Text | LongText | CoercedText;
   		/// <summary>
   		/// Image is in BinarySet, so IsBinary and CompatibleType treat it as binary, though
   		/// SystemType gives it PImage rather than byte[].
   		/// </summary>
   		public const int BinarySet = Binary | LongBinary | Image;
        public const int VariableSet = CoercedText | Binary;
        public const int LongSet = LongText | LongBinary;
        public const int EnumeratedSet = Enumerated | Combinable;
        /// <summary>
        /// LongText is absent here, so TakesLength is false for it while true for Text.
        /// </summary>
        public const int TakesLengthSet = Binary | Text | CoercedText;

        /// <summary>
        /// One entry for each single flag, plus Empty with empty text; Parse and the SourcePairs
        /// property both hand this table to the shared multi-value code.
        /// </summary>
        public static readonly SourcePair[] sourcePairs = new[] {
            new SourcePair(Empty, ""),
            new SourcePair(Boolean, "boolean"),
            new SourcePair(Byte, "byte"),
            new SourcePair(ShortInteger, "short integer"),
            new SourcePair(Integer, "integer"),
            new SourcePair(LongInteger, "long integer"),
            new SourcePair(Float, "float"),
            new SourcePair(DoubleFloat, "double float"),
            new SourcePair(Decimal, "decimal"),
            new SourcePair(CurrencyAmount, "currency amount"),
            new SourcePair(Datetime, "datetime"),
            new SourcePair(Text, "text"),
            new SourcePair(LongText, "long text"),
            new SourcePair(CoercedText, "coerced text"),
            new SourcePair(Reference, "reference"),
            new SourcePair(Binary, "binary"),
            new SourcePair(LongBinary, "long binary"),
            new SourcePair(Enumerated, "enumerated"),
            new SourcePair(Combinable, "combinable"),
            new SourcePair(Image, "image"),
            new SourcePair(Font, "font"),
            new SourcePair(Colour, "colour"),
            new SourcePair(BaseDataType_, "base data type_")
        };

        /// <summary>
        /// Links one flag value to its display text, readable through ISourcePair as the struct, as
        /// a plain int or as an IMultiValue.
        /// </summary>
        public class SourcePair : ISourcePair
        {
            BaseDataType ordinal_;
            string text_;

            #region members

            public BaseDataType ordinal { get { return ordinal_; } }
            public int intOrdinal { get { return (int)ordinal_; } }
            public IMultiValue multiValueOrdinal { get { return ordinal; } }
            public string text { get { return text_; } }

            #endregion

            /// <summary>
            /// The cast goes through the implicit int conversion and so through the constructor's
            /// range check.
            /// </summary>
            internal SourcePair(int ordinal, string text)
            {
                this.text_ = text; this.ordinal_ = (BaseDataType)ordinal;
            }
        }

        #region IMultiValue members

        /// <summary>
        /// Writing the ordinal field or the Ordinal setter stores the value directly, skipping the
        /// range check the constructor applies.
        /// </summary>
        public int ordinal;
        public int Ordinal { get { return ordinal; } set { ordinal = value; } }
        /// <summary>
        /// Always true here, matching the true that Parse passes to Utl.ParseMultiValue;
        /// CaptionPosition uses false for both.
        /// </summary>
        public bool IsCombinable { get { return true; } }
        public ISourcePair[] SourcePairs { get { return sourcePairs; } }
        #endregion

        #region conversions
        public BaseDataType(int ordinal)
        {
            // Rejects negatives and anything above TopValue. For example 4194304 throws
            // ArgumentOutOfRangeException, while 8 | 1024 = 1032 is accepted as a combination.
            if (ordinal < Empty || ordinal > TopValue) throw new ArgumentOutOfRangeException("ordinal", ordinal, "Invalid value for multi value struct");
            this.ordinal = ordinal;
        }
		// implicit conversions
		public static implicit operator int(BaseDataType val) { return val.ordinal; }
		/// <summary>
		/// Every int-to-struct cast in this file, such as (BaseDataType)Empty, runs through this
		/// conversion and hence through the range check.
		/// </summary>
		public static implicit operator BaseDataType(int ordinal) { return new BaseDataType(ordinal); }
        public static explicit operator string(BaseDataType val) { return val.ToString(); }
        /// <summary>
        /// Lets a string be assigned where a BaseDataType is expected; the text goes through Parse.
        /// </summary>
        public static implicit operator BaseDataType(String input) { return Parse(input); }
        #endregion

        #region  System.Object overrides

        /// <summary>
        /// Equality depends only on ordinal, and GetHashCode returns that same int, so equal values
        /// hash alike.
        /// </summary>
        public override bool Equals(System.Object val)
        {
            return (val is BaseDataType && ((BaseDataType)val).ordinal == this.ordinal);
        }
        public override int GetHashCode()
        {
            return ordinal;
        }
        public override String ToString()
        {
            return Utl.MultiValueText(this);
        }
        public static BaseDataType Parse(string input)
        {
            return (BaseDataType)Utl.ParseMultiValue(input, sourcePairs, true);
        }

        #endregion

        #region functionality interface

        /// <summary>
        /// Only single flags map to a type; Empty, combined flags and any other value fall to null.
        /// Decimal and CurrencyAmount share decimal, the three text flags share string, and both
        /// enumerated flags are stored as int.
        /// </summary>
        internal Type SystemType()
        {
            switch (ordinal)
            {
            case Empty:
                return null;
            case Boolean:
                return typeof(bool);
            case Byte:
                return typeof(byte);
            case ShortInteger:
                return typeof(short);
            case Integer:
                return typeof(int);
            case LongInteger:
                return typeof(long);
            case Float:
                return typeof(float);
            case DoubleFloat:
                return typeof(double);
            case Decimal:
            case CurrencyAmount:
                return typeof(decimal);
            case Datetime:
                return typeof(DateTime);
            case Text:
            case LongText:
            case CoercedText:
                return typeof(string);
            case Reference:
                return typeof(IReference);
            case Binary:
            case LongBinary:
                return typeof(byte[]);
            case Enumerated:
            case Combinable:
                return typeof(int);
            case Image:
                return typeof(PImage);
            case Font:
                return typeof(PFont);
            case Colour:
                return typeof(PColor);
            case BaseDataType_:
                return typeof(BaseDataType);
            default :
                return null;
            }
        }

        /// <summary>
        /// Gives the C# spelling of the type SystemType returns, with the UI types fully qualified;
        /// the two switches cover the same cases.
        /// </summary>
        internal string SystemTypeString()
        {
            switch (ordinal)
            {
            case Empty:
                return null;
            case Boolean:
                return "bool";
            case Byte:
                return "byte";
            case ShortInteger:
                return "short";
            case Integer:
                return "int";
            case LongInteger:
                return "long";
            case Float:
                return "float";
            case DoubleFloat:
                return "double";
            case Decimal:
            case CurrencyAmount:
                return "decimal";
            case Datetime:
                return "DateTime";
            case Text:
            case LongText:
            case CoercedText:
                return "string";
            case Reference:
                return "IReference";
            case Binary:
            case LongBinary:
                return "byte[]";
            case Enumerated:
            case Combinable:
                return "int";
            case Image:
                return "Ixdevex.UI.PImage";
            case Font:
                return "Ixdevex.UI.PFont";
            case Colour:
                return "Ixdevex.UI.PColor";
            case BaseDataType_:
                return "BaseDataType";
            default :
                return null;
            }
        }

        /// <summary>
        /// Builds the reader method name from the CLR type name. Integer gives typeof(int).Name,
        /// "Int32", so "ReadInt32". Binary gives "Byte[]", so "ReadByte[]" becomes "ReadBytes".
        /// CoercedText is checked first because it would otherwise yield "ReadString", the same as
        /// Text. This requires a flag for which SystemType returns a type, since that result is
        /// dereferenced.
        /// </summary>
        internal string ReadMethodName
        {
            get
            {
                if (ordinal == CoercedText) return "ReadCoercedString";
                string s = "Read" + SystemType().Name;
                return s.Replace("[]", "s");
            }
        }

		
		/// <summary>
		/// Gives a boxed default of the type SystemType names. Binary and LongBinary default to
		/// null rather than an empty array, and Datetime defaults to DateTime.MinValue.
		/// </summary>
		internal object Default()
		{
            switch (ordinal)
            {
            case Empty:
                return null;
            case Boolean:
                return false;
            case Byte:
                return (byte)0;
            case ShortInteger:
                return (short)0;
            case Integer:
                return 0;
            case LongInteger:
                return 0L;
            case Float:
                return 0.0F;
            case BaseDataType.DoubleFloat:
                return 0.0D;
            case Decimal:
            case CurrencyAmount:
                return (decimal)0;
            case Datetime:
                return DateTime.MinValue;
            case Text:
            case LongText:
            case CoercedText:
                return String.Empty;
            case Reference:
                return Ixdevex.Reference.Empty;
            case Binary:
            case LongBinary:
                return null;
            case Enumerated:
            case Combinable:
                return 0;
            case Image:
                return PImage.Empty;
            case Font:
                return PFont.Empty;
            case Colour:
                return PColor.Empty;
            // Boxes an int 0, the Empty ordinal, rather than a BaseDataType.
            case BaseDataType_:
                return 0;
            default :
                return null;
            }
		}
		
		
	    
		/// <summary>
		/// Infers the narrowest type a literal fits, trying byte, short, int, long, float, double,
		/// decimal and then DateTime in that order, under the current culture's parsing rules. For
		/// example "200" is Byte, "300" fails byte and is ShortInteger, "-5" is ShortInteger,
		/// "70000" is Integer and "1.5" is Float. Text wrapped in matching single or double quotes
		/// is Text. Input that is blank after trimming, or that nothing parses, gives Empty.
		/// </summary>
		public static BaseDataType TypeFor(string val)
		{
			// val must not be null, as Trim is called on it directly.
			val = val.Trim();
			if (val == String.Empty) return (BaseDataType)Empty;
			char first, last;
			first = val[0];
			last = val[val.Length-1];
			// A lone quote character also counts as quoted, since its first and last char are the
			// same.
			if (((first == '\'' && last == '\'') || (first == '\"' && last == '\"'))) return (BaseDataType)BaseDataType.Text;
			byte tempByte;
			short tempShort;
			int tempInt;
			long tempLong;
			float tempFloat;
			double tempDouble;
			decimal tempDecimal;
			DateTime tempDate;
			if (byte.TryParse(val, out tempByte)) return (BaseDataType)Byte;
			if (short.TryParse(val, out tempShort)) return (BaseDataType)ShortInteger;
			if (int.TryParse(val, out tempInt)) return (BaseDataType)Integer;
			if (long.TryParse(val, out tempLong)) return (BaseDataType)LongInteger;
			if (float.TryParse(val, out tempFloat)) return (BaseDataType)Float;
			if (double.TryParse(val, out tempDouble)) return (BaseDataType)DoubleFloat;
			if (decimal.TryParse(val, out tempDecimal)) return (BaseDataType)Decimal;
			if (DateTime.TryParse(val, out tempDate)) return (BaseDataType)Datetime;
			return (BaseDataType)Empty;
		} 
		
		/// <summary>
		/// Only numeric types and Datetime have a maximum; every other ordinal, including Empty,
		/// throws. CurrencyAmount shares decimal's limits.
		/// </summary>
		public object MaxValue()
		{
            switch (ordinal)
            {
            case Byte:
                return byte.MaxValue;
            case ShortInteger:
                return short.MaxValue;
            case Integer:
                return int.MaxValue;
            case LongInteger:
                return long.MaxValue;
            case Float:
                return float.MaxValue;
            case DoubleFloat:
                return double.MaxValue;
            case Decimal:
                return decimal.MaxValue;
            case CurrencyAmount:
                return decimal.MaxValue;
            case Datetime:
                return DateTime.MaxValue;
            default:
                throw new InvalidOperationException("Cannot return maximum value of non numeric or datetime type.");
            }
        }
		
		/// <summary>
		/// Covers the same types as MaxValue and throws for the rest in the same way.
		/// </summary>
		public object MinValue()
		{
            switch (ordinal)
            {
            case Byte:
                return (byte)0;
            case ShortInteger:
                return short.MinValue;
            case Integer:
                return int.MinValue;
            case LongInteger:
                return long.MinValue;
            case Float:
                return float.MinValue;
            case DoubleFloat:
                return double.MinValue;
            case Decimal:
                return decimal.MinValue;
            case CurrencyAmount:
                return decimal.MinValue;
            case Datetime:
                return DateTime.MinValue;
            default:
                throw new InvalidOperationException("Cannot return minimum value of non numeric or datetime type.");
            }
        }
		
		/// <summary>
		/// Widens each type's limits to long and checks that the value lies between them
		/// inclusively; for example 255 fits Byte but 256 does not. LongInteger holds any long, and
		/// non-integral ordinals return false.
		/// </summary>
		public bool CanHold(long value)
		{
			switch (ordinal)
			{
			case Byte:
				return (value >= (long)byte.MinValue && value <= (long)byte.MaxValue);
			case ShortInteger:
				return (value >= (long)short.MinValue && value <= (long)short.MaxValue);
			case Integer:
				return (value >= (long)int.MinValue && value <= (long)int.MaxValue);
			case LongInteger:
				return true;
			default: 
				return false;
			}
		}
		
		/// <summary>
		/// Float uses inclusive float limits and DoubleFloat accepts any double. Decimal and
		/// CurrencyAmount use strict bounds after converting decimal's limits to double, so the
		/// limit values themselves are refused. NaN fails every comparison, so only DoubleFloat
		/// returns true for it.
		/// </summary>
		public bool CanHold(double value)
		{
            switch (ordinal)
            {
            case Float:
                return (value >= float.MinValue && value <= float.MaxValue);
            case DoubleFloat:
                return true;
            case Decimal:
            case CurrencyAmount:
                return (value > Convert.ToDouble(decimal.MinValue) && value < Convert.ToDouble(decimal.MaxValue));
            default:
                return false;
            }
        }

        /// <summary>
        /// Each test masks against a set, so on a combined ordinal it is true when any one flag is
        /// in the family; for example IsNumeric on Integer | Text (1032) is true, since 1032 &amp;
        /// 510 = 8.
        /// </summary>
        public bool IsNumeric() { return ((ordinal & NumericSet) > 0); }
        public bool IsIntegral() { return ((ordinal & IntegralSet) > 0); }
        public bool IsFloating() { return ((ordinal & FloatingSet) > 0); }
        public bool IsFixed() { return ((ordinal & FixedSet) > 0); }
        public bool IsText() { return ((ordinal & TextSet) > 0); }
        public bool IsDatetime() { return (ordinal == Datetime); }
        public bool IsBinary() { return ((ordinal & BinarySet) > 0); }
        public bool IsVariable() { return ((ordinal & VariableSet) > 0); }
        public bool IsLong() { return ((ordinal & LongSet) > 0); }
        public bool IsEnumerated() { return ((ordinal & EnumeratedSet) > 0); }
        public bool IsNone() { return (ordinal == Empty); }
        public bool TakesLength() { return ((ordinal & TakesLengthSet) > 0); }
        /// <summary>
        /// Only Decimal takes precision; CurrencyAmount does not.
        /// </summary>
        public bool TakesPrecision() { return (ordinal == Decimal); }


        /// <summary>
        /// Converts text to a boxed value with the standard Parse methods under the current
        /// culture, so malformed numbers throw. CurrencyAmount accepts currency formatting, such as
        /// a currency symbol, through NumberStyles.Currency. A null or empty Datetime gives
        /// DateTime.MinValue, text types return the input as is, and Colour goes through
        /// PColor.FromName. Other ordinals, such as Reference, Binary or Enumerated, return null.
        /// </summary>
        public object ParseInstance(string value)
        {
            switch (ordinal)
            {
            case Boolean:
                return bool.Parse(value);
            case Byte:
                return byte.Parse(value);
            case ShortInteger:
                return short.Parse(value);
            case Integer:
                return int.Parse(value);
            case LongInteger:
                return long.Parse(value);
            case Float:
                return float.Parse(value);
            case DoubleFloat:
                return double.Parse(value);
            case Decimal:
                return decimal.Parse(value);
            case CurrencyAmount:
                return decimal.Parse(value, System.Globalization.NumberStyles.Currency);
            case Datetime:
                return (String.IsNullOrEmpty(value) ? DateTime.MinValue : DateTime.Parse(value));
            case Text:
            case LongText:
            case CoercedText:
                return value;
            case Colour:
                return PColor.FromName(value);
            default :
                return null;
            }
        }

        /// <summary>
        /// Returns a standard .NET format string: "G" is general for integral and floating types,
        /// "f2" gives two fixed decimals, "c2" is currency with two decimals and "d" is the short
        /// date pattern; other types get an empty string.
        /// </summary>
        public string DefaultFormatString()
        {
            switch (ordinal)
            {
            case Boolean:
            case Text:
            case LongText:
            case CoercedText:
            case Colour:
                return String.Empty;
            case Byte:
            case ShortInteger:
            case Integer:
            case LongInteger:
            case Float:
            case DoubleFloat:
                return "G";
            case Decimal:
                return "f2";
            case CurrencyAmount:
                return "c2";
            case Datetime:
                return "d";
            default:
                return String.Empty;
            }
        }

        #endregion

        #region internal usage

        /// <summary>
        /// When both types are in one family, picks the one with the larger ordinal, compared as
        /// ints through the implicit conversion. Byte (2) with Integer (8) gives Integer, Text with
        /// LongText gives LongText, and Binary with Image gives Image. Types from different
        /// families, such as Float and Decimal, give Empty.
        /// </summary>
        internal static BaseDataType CompatibleType(BaseDataType bdt1, BaseDataType bdt2)
        {
            if (
                (bdt1.IsIntegral() && bdt2.IsIntegral()) ||
                (bdt1.IsFloating() && bdt2.IsFloating()) ||
                (bdt1.IsFixed() && bdt2.IsFixed()) ||
                (bdt1.IsText() && bdt2.IsText()) ||
                (bdt1.IsBinary() && bdt2.IsBinary()) ||
                (bdt1.IsDatetime() && bdt2.IsDatetime())
                )
                return (bdt1 >= bdt2 ? bdt1 : bdt2);
            return (BaseDataType)Empty;
        }

        /// <summary>
        /// Matches a literal token to this type. Integer and floating tokens need the right family
        /// and a value CanHold accepts, date-time tokens need Datetime, and string tokens accept
        /// any text type. A floating token is thus never compatible with Decimal or CurrencyAmount,
        /// because IsFloating excludes them, and any other token kind gives false.
        /// </summary>
        internal bool IsCompatibleWith(Token token)
        {
            if (token is IntegerToken) return (IsIntegral() && CanHold(((IntegerToken)token).Value));
            if (token is FloatingToken) return (IsFloating() && CanHold(((FloatingToken)token).Value));
            if (token is DateTimeToken) return IsDatetime();
            if (token is StringToken) return IsText(); 
            return false;
        }

        /// <summary>
        /// True only for Text, LongText and Datetime; CoercedText is left out.
        /// </summary>
        internal bool SpLikeParameterPossible()
        {
            return (ordinal == Text || ordinal == LongText || ordinal == Datetime);
        }


        #endregion
    }

}
