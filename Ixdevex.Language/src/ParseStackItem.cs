/*
 * Pairs a parse state with the token that led to it as one entry of the LR parse stack, and
 * formats the pair for stack dumps.
 */
using System;
using System.Text;

namespace Ixdevex.Language
{
   internal struct ParseStackItem
   {
      ParseState parseState;
      Token token;
      internal ParseStackItem( ParseState parseState, Token token )
      {
         this.parseState = parseState;
         this.token = token;
      }

      internal Token Token { get { return token; } }
      internal ParseState ParseState { get { return parseState; } }

      internal void AppendString( StringBuilder builder, int indent )
      {
         // Indents three spaces per level, so indent 2 gives six spaces; a null token prints the
         // state alone.
         string indentSpace = new String( ' ', indent * 3 );
         builder.Append( indentSpace );
         builder.Append( "State: " );
         builder.Append( parseState.StateIndex );
         if( token != null ) {
            builder.Append( "  Token: " );
            builder.Append( token.ToString() );
         }
         builder.AppendLine();
      }

      public override string ToString()
      {
         string description = "s" + parseState.StateIndex;
         if( token != null )
            description += "  " + token.ToString();
         return description;
      }
   }
}
