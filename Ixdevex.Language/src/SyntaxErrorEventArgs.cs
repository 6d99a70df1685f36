/*
 * Carries one syntax error to SyntaxError handlers: the offending token, a message, and the items
 * of the state where parsing failed.
 */
using System.Text;

namespace Ixdevex.Language
{
   public class SyntaxErrorEventArgs
   {
      string parseState;
      Token inputToken;
      string errorMessage;
      TransitionTable transitionTable;

      internal SyntaxErrorEventArgs( ParseState parseState, Token inputToken, string errorMessage, SyntaxParser parser )
      {
         this.inputToken = inputToken;
         this.errorMessage = errorMessage;

         transitionTable = parser.TransitionTable;

         // Item text is captured at construction; with no state, ParseState stays null.
         if( parseState != null ) {
            StringBuilder builder = new StringBuilder();
            foreach( Configuration configuration in parseState )
               configuration.AppendString( builder, parser );
            this.parseState = builder.ToString();
         }
      }

      public Token InputToken { get { return inputToken; } }
      public string ErrorMessage { get { return errorMessage; } }
      public string ParseState { get { return parseState; } }

      /// <summary>
      /// These query the transition table on every read, so they show its contents at that moment
      /// rather than a snapshot taken at the error.
      /// </summary>
      public string ParseStackDump { get { return transitionTable.DumpStack(); } }
      public string ParseActionHistory { get { return transitionTable.ActionHistory(); } }
   }
}
