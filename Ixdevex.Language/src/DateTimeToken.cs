/*
 * Scans a date-time literal, by default any text between single quotes, and converts it with
 * DateTime.TryParse under the current culture; text that matches but does not convert yields null,
 * just as no match does.
 */
using System;
using Ixdevex.Util;

namespace Ixdevex.Language
{
   public class DateTimeToken : Token
   {
      static string pattern = "'[^']+'";
      DateTime value;

      private DateTimeToken( Section section, DateTime value ) : base( section ) { this.value = value; }

      /// <summary>
      /// The pattern is static, so setting it changes date scanning for every scanner in the
      /// process.
      /// </summary>
      public static void SetPattern( string patternToSet ) { pattern = patternToSet; }
      public DateTime Value { get { return value; } }
      public override string ToString() { return "DateTime: " + value.ToString(); }

      internal static DateTimeToken Parse( LexicalScanner parser )
      {
         Section section = Token.MatchToken( parser, pattern );
         if( section.IsEmpty )
            return null;

         string text = parser.SourceSection( section ).Trim( '\'' );
         DateTime value;
         if( DateTime.TryParse( text, out value ) )
            return new DateTimeToken( section, value );
         return null;
      }

      internal override Element ToElement() { return Element.DateTimeTerminal; }
   }
}
