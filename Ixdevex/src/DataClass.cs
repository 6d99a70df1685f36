using System;
using System.Collections.Generic;
using Ixdevex.Language;
using Ixdevex.Util;

namespace Ixdevex
{
    public partial class DataClass
    {
        #region Internal

        private Type targetType;

        internal DataClass(string name) : this()
        {
            SetNames(name);
        }

        /// <summary>
        /// The CLR type name of the class's values: the struct of the package's model module for
        /// a multi-value class, else the system type, e.g. "System.Int32".
        /// </summary>
        internal override string TargetTypeName
        {
            get { return IsMultiValue ? ParentPackage.Model.Name + "." + Name : BaseDataType.SystemType().FullName; }
        }

        /// <summary>
        /// Updates the class from its definition: the base type and at most one of a list of
        /// values (tag 0), a precision and scale (tag 1), bounds (tag 2) or a typical and maximum
        /// length (tag 3). A class without a type but with values is an enumeration. Returns an
        /// ErrorToken if the definition does not fit the type, else null.
        /// </summary>
        internal Token UpdateFromDefinition(BaseDataType baseType, GeneratedToken valuesToken)
        {
            int tag = valuesToken == null ? -1 : valuesToken.Tag;
            Section section = valuesToken == null ? Section.Empty : valuesToken.Section;
            if (baseType.IsNone())
            {
                if (tag != 0)
                    return new ErrorToken(section, "A data class needs a base data type or a list of values");
                baseType = BaseDataType.Enumerated;
            }
            if (BaseDataType != baseType)
                BaseDataType = baseType;
            targetType = null;

            bool validate = false;
            switch (tag)
            {
                case 0:
                    if (!baseType.IsEnumerated())
                        return new ErrorToken(section, "A list of values is allowed only for enumerated and combinable types");
                    ErrorToken error = UpdateDataValues((List<string>)valuesToken.Generated, section);
                    if (error != null)
                        return error;
                    break;
                case 1:
                    if (!baseType.TakesPrecision())
                        return new ErrorToken(section, "A precision is allowed only for the decimal type");
                    int[] precision = (int[])valuesToken.Generated;
                    if (Length != precision[0]) Length = precision[0];
                    if (Scale != precision[1]) Scale = precision[1];
                    break;
                case 2:
                    Token[] bounds = (Token[])valuesToken.Generated;
                    if (!SetBounds(baseType, bounds[0], bounds[1]))
                        return new ErrorToken(section, "The bounds do not suit the base data type");
                    validate = true;
                    break;
                case 3:
                    if (!baseType.TakesLength())
                        return new ErrorToken(section, "A length is allowed only for text and binary types");
                    int[] length = (int[])valuesToken.Generated;
                    if (TypicalLength != length[0]) TypicalLength = length[0];
                    if (Length != length[1]) Length = length[1];
                    break;
            }
            if (ValidationRequired != validate)
                ValidationRequired = validate;
            return null;
        }

        private bool SetBounds(BaseDataType baseType, Token low, Token high)
        {
            if (baseType.IsIntegral() && baseType.IsCompatibleWith(low) && baseType.IsCompatibleWith(high))
            {
                LowIntegral = low.IntegerValue;
                HighIntegral = high.IntegerValue;
            }
            else if (baseType.IsFloating() && (low is IntegerToken || low is FloatingToken) && (high is IntegerToken || high is FloatingToken))
            {
                LowFloating = low.FloatingValue;
                HighFloating = high.FloatingValue;
            }
            else if (baseType.IsFixed() && low.HasDecimalValue && high.HasDecimalValue)
            {
                LowFixed = low.DecimalValue;
                HighFixed = high.DecimalValue;
            }
            else if (baseType.IsDatetime() && low is DateTimeToken && high is DateTimeToken)
            {
                LowDatetime = ((DateTimeToken)low).Value;
                HighDatetime = ((DateTimeToken)high).Value;
            }
            else
                return false;
            return true;
        }

        /// <summary>
        /// Makes the data values those of the list, in order: ordinals 1, 2, 3... for an
        /// enumeration, bits 1, 2, 4... for a combinable class.
        /// </summary>
        private ErrorToken UpdateDataValues(List<string> values, Section section)
        {
            if (IsCombinable && values.Count > 31)
                return new ErrorToken(section, "A combinable type can have at most 31 values");
            for (int i = 0; i < values.Count; i++)
            {
                int ordinal = IsCombinable ? 1 << i : i + 1;
                if (i < DataValues.Count)
                {
                    DataValue existing = DataValues[i];
                    if (existing.FriendlyValue != values[i] || existing.Ordinal != ordinal)
                        existing.SetData(values[i], ordinal);
                }
                else
                    DataValues.Add(new DataValue(values[i], ordinal));
            }
            for (int i = DataValues.Count - 1; i >= values.Count; i--)
                DataValues.RemoveAt(i);
            return null;
        }

        /// <summary>
        /// A random value of the class for test data, or null for types that get none (binary,
        /// images, fonts, colours, references). Texts are the prefix (if any) and a number, the
        /// object's position when it has one.
        /// </summary>
        internal object RandomValue(Random random, int index, string prefix)
        {
            BaseDataType type = BaseDataType;
            if (type == BaseDataType.Boolean)
                return random.Next(2) == 1;
            if (type.IsIntegral())
            {
                long low = ValidationRequired ? LowIntegral : 0;
                long high = ValidationRequired ? HighIntegral : (type == BaseDataType.Byte ? 255 : 999);
                long value = low + (long)(random.NextDouble() * (high - low + 1));
                return Convert.ChangeType(Math.Min(value, high), type.SystemType());
            }
            if (type.IsFloating())
            {
                double low = ValidationRequired ? LowFloating : 0;
                double high = ValidationRequired ? HighFloating : 1000;
                return Convert.ChangeType(low + random.NextDouble() * (high - low), type.SystemType());
            }
            if (type.IsFixed())
            {
                decimal low = ValidationRequired ? LowFixed : 0;
                decimal high = ValidationRequired ? HighFixed : 1000;
                return Math.Round(low + (decimal)random.NextDouble() * (high - low), type == BaseDataType.CurrencyAmount ? 2 : Scale);
            }
            if (type.IsDatetime())
            {
                DateTime low = ValidationRequired ? LowDatetime : DateTime.Today.AddYears(-10);
                DateTime high = ValidationRequired ? HighDatetime : DateTime.Today;
                return low.AddDays(Math.Floor(random.NextDouble() * (high - low).TotalDays));
            }
            if (type.IsText())
            {
                int number = index >= 0 ? index + 1 : random.Next(1, 1000);
                string text = prefix == null ? "Test " + number : prefix + " " + number;
                return Length > 0 && text.Length > Length ? text.Substring(0, Length) : text;
            }
            if (IsMultiValue && DataValuesCount > 0 && TargetType != null)
            {
                int ordinal = DataValues[random.Next(DataValuesCount)].Ordinal;
                if (IsCombinable)
                    ordinal |= DataValues[random.Next(DataValuesCount)].Ordinal;
                return Activator.CreateInstance(TargetType, ordinal);
            }
            return null;
        }

        #endregion

        #region Public

        /// <summary>
        /// The CLR type of the class's values: the struct of the package's model module for a
        /// multi-value class, else the system type of its base data type.
        /// </summary>
        public override Type TargetType
        {
            get
            {
                if (targetType == null)
                    targetType = IsMultiValue ? ParentPackage.Model.FindType(Name) : BaseDataType.SystemType();
                return targetType;
            }
        }

        /// <summary>
        /// True if the values are one (enumerated) or several (combinable) of a list.
        /// </summary>
        public bool IsMultiValue
        {
            get { return BaseDataType.IsEnumerated(); }
        }

        /// <summary>
        /// True if a value can combine several values of the list.
        /// </summary>
        public bool IsCombinable
        {
            get { return BaseDataType == BaseDataType.Combinable; }
        }

        /// <summary>
        /// The format string in which values are shown.
        /// </summary>
        public string FormatString()
        {
            return BaseDataType.DefaultFormatString();
        }

        /// <summary>
        /// The text of a multi-value ordinal: the friendly value with that ordinal, or for a
        /// combinable class those of the bits set, joined by ", ".
        /// </summary>
        public string TextValueOf(int value)
        {
            List<string> texts = new List<string>();
            foreach (DataValue dv in DataValues)
                if (IsCombinable ? (dv.Ordinal & value) != 0 : dv.Ordinal == value)
                    texts.Add(dv.FriendlyValue);
            return string.Join(", ", texts.ToArray());
        }

        /// <summary>
        /// Checks a text entered for a value of the class: that it reads as the base data type,
        /// fits the length, and lies within the bounds if validation is required. message is the
        /// reason when it fails, else null.
        /// </summary>
        public bool Validate(string text, out object message)
        {
            message = null;
            BaseDataType type = BaseDataType;
            if (type.IsText())
            {
                if (Length > 0 && text.Length > Length)
                    message = string.Format("{0} can be at most {1} characters long", Utl.TitleCase(FriendlyName), Length);
                return message == null;
            }
            if (string.IsNullOrEmpty(text) || IsMultiValue)
                return true;

            object value;
            try
            {
                value = type.ParseInstance(text);
            }
            catch (Exception)
            {
                message = string.Format("'{0}' is not a valid {1}", text, Utl.TitleCase(FriendlyName));
                return false;
            }
            if (value == null)
                return true;
            if (ValidationRequired)
            {
                bool inBounds = true;
                object low = null, high = null;
                if (type.IsIntegral())
                {
                    long v = Convert.ToInt64(value);
                    inBounds = v >= LowIntegral && v <= HighIntegral;
                    low = LowIntegral; high = HighIntegral;
                }
                else if (type.IsFloating())
                {
                    double v = Convert.ToDouble(value);
                    inBounds = v >= LowFloating && v <= HighFloating;
                    low = LowFloating; high = HighFloating;
                }
                else if (type.IsFixed())
                {
                    decimal v = (decimal)value;
                    inBounds = v >= LowFixed && v <= HighFixed;
                    low = LowFixed; high = HighFixed;
                }
                else if (type.IsDatetime())
                {
                    DateTime v = (DateTime)value;
                    inBounds = v >= LowDatetime && v <= HighDatetime;
                    low = LowDatetime; high = HighDatetime;
                }
                if (!inBounds)
                    message = string.Format("{0} must lie between {1} and {2}", Utl.TitleCase(FriendlyName), low, high);
            }
            return message == null;
        }

        #endregion
    }
}
