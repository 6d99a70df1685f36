/*
 * Scans a double-quoted string literal in which a doubled quote stands for one quote, and keeps
 * the text without its enclosing quotes.
 */
using System;
using Ixdevex.Util;

namespace Ixdevex.Language
{
   public class StringToken : Token
   {
      static string pattern = @"""(?:[^""]|"""")*""";
      string value;

      private StringToken( Section section, string value ) : base( section ) { this.value = value; }

      public static void SetPattern( string patternToSet ) { pattern = patternToSet; }
      public string Value { get { return value; } }
      public override string ToString() { return "String: " + value.ToString(); }

      internal static Token Parse( LexicalScanner parser )
      {
         Section section = Token.MatchToken( parser, pattern );
         if( section.IsEmpty )
            return null;

         string text = parser.SourceSection( section );
         // Remove the enclosing quotes.
         text = text.Substring( 1, text.Length - 2 );
         // Convert two quotes to one to "\"\"" doesn't evaluate to """.
         text = text.Replace( "\"\"", "\"" );
         // Example: the literal "a""b" yields the value a"b.
         return new StringToken( section, text );
      }

      internal override Element ToElement() { return Element.StringTerminal; }
   }
}
