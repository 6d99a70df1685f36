/*
 * Scans a decimal literal with a fractional part and keeps both a double value and, when
 * conversion succeeds, a decimal value. The pattern requires digits on both sides of the point, so
 * 42 is not matched here while 1.5 and -0.25e3 are.
 */
using Ixdevex.Util;

using System.Globalization;

namespace Ixdevex.Language
{
   public class FloatingToken : Token
   {
      static string pattern = @"[\+-]?\d+\.\d+(?:[Ee][+\-]?\d+)?";
      double value;
      decimal decimalValue;
      bool hasDecimalValue;

      private FloatingToken( Section section, double value, decimal decimalValue, bool hasDecimalValue )
         : base( section )
      {
         this.value = value;
         this.decimalValue = decimalValue;
         this.hasDecimalValue = hasDecimalValue;
      }

      public static void SetPattern( string patternToSet ) { pattern = patternToSet; }
      public double Value { get { return value; } }
      /// <summary>
      /// The cast truncates toward zero, so -2.7 gives -2.
      /// </summary>
      public override long IntegerValue { get { return (long)value; } }
      public override double FloatingValue { get { return value; } }
      public override decimal DecimalValue { get { return decimalValue; } }
      public override bool HasDecimalValue { get { return hasDecimalValue; } }

      public override string ToString()
      {
         return "Floating: " + value.ToString();
      }

      internal static FloatingToken Parse( LexicalScanner parser )
      {
         Section section = Token.MatchToken( parser, pattern );
         if( section.IsEmpty )
            return null;

         string text = parser.SourceSection( section );
         double value;
         // Both parses use the invariant culture. decimal.TryParse with default styles rejects
         // exponents, so 1.5e3 gives Value 1500 with HasDecimalValue false and DecimalValue 0.
         if( double.TryParse( text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value ) ) {
            decimal decimalValue;
            bool hasDecimal = decimal.TryParse( text, NumberStyles.Number, CultureInfo.InvariantCulture, out decimalValue );

            return new FloatingToken( section, value, decimalValue, hasDecimal );
         }

         return null;
      }

      internal override Element ToElement() { return Element.FloatingTerminal; }
   }
}
