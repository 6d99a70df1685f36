using System;
using Ixdevex.Util;

namespace Ixdevex.Language
{
    /// <summary>
    /// Provides a simple representation of an integer value as found in the given source calling
    /// the scanner or parser build operation, which may produce this token.
    /// </summary>
    public class IntegerToken: Token
    {
        private long value;
        private IntegerToken(Section section, long value)
            : base(section)
        {
            this.value = value;
        }
        private static string pattern = @"[\+-]?\d+";
        /// <summary>
        /// Sets a regular expression pattern to use to match integer values in declarations and generated code.
        /// </summary>
        /// <param name="patternToSet">The regular expression pattern to match text to an integer</param>
        public static void SetPattern(string patternToSet)
        {
            pattern = patternToSet;
        }
        /// <summary>Gets the integer value of the token</summary>
        public long Value { get { return value; } }
        /// <summary>Gets the integer value of the token</summary>
        public override long IntegerValue { get { return value; } }
        /// <summary>
        /// Gets the integer value of the token converted to a floating-point value.
        /// </summary>
        public override double FloatingValue { get { return value; } }
        /// <summary>
        /// Gets the decimal value of the token and guarantees to be precisely the
        /// same value in a legal decimal value.
        /// </summary>
        public override decimal DecimalValue { get { return value; } }
        /// <summary>
        /// Guarantees to return true to indicate the value can be used as
        /// a decimal value regardless of its in-source representation.
        /// </summary>
        public override bool HasDecimalValue { get { return true; } }
        public override string ToString()
        {
            return "Integer: " + value.ToString();
        }
        internal static IntegerToken Parse(LexicalScanner parser)
        {
            var section = Token.MatchToken(parser, pattern);
            if (section.IsEmpty)
                return null;
            string source = parser.SourceSection(section);
            long value;
            if (Int64.TryParse(source, out value))
                return new IntegerToken(section, value);
            return null;
        }
        internal override Element ToElement()
        {
            return Element.IntegerTerminal;
        }
    }
}
