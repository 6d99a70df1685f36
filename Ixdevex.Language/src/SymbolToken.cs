/*
 * Represents a symbol by its number in a shared symbol table, the terminals set, so tokens compare
 * by number and map directly onto terminal grammar elements. Scanned symbols and restart symbols
 * are numbered when they are created, which adds unseen text to the table.
 */
using System;

using Ixdevex.Util;

namespace Ixdevex.Language
{
   public class SymbolToken : Token
   {
      IndexedSet<string> symbolTable;
      int symbolNumber;
      bool fixedSymbol;

      internal SymbolToken( Section section, string symbolText, IndexedSet<string> symbolTable )
         : base( section )
      {
         this.symbolTable = symbolTable;
         symbolNumber = symbolTable.AddIfAbsent( symbolText );
         fixedSymbol = true;
      }

      /// <summary>
      /// Built from an element's terminal number alone: no table is kept, and FixedSymbol stays
      /// false.
      /// </summary>
      internal SymbolToken( Element element, Section section ) : base( section ) { this.symbolNumber = element.TerminalValue; }

      public string Value { get { return symbolTable[symbolNumber]; } }
      /// <summary>
      /// The end-of-input number is checked first so it prints without a table lookup.
      /// </summary>
      public override string ToString() { return symbolNumber == Element.EndOfInput.TerminalValue ? "Symbol: <end of input>" : "Symbol: " + symbolTable[symbolNumber]; }

      public bool FixedSymbol { get { return fixedSymbol; } internal set { fixedSymbol = value; } }

      /// <summary>
      /// Numbers only agree meaningfully when both tokens were numbered in the same table.
      /// </summary>
      internal bool SameSymbolAs( Token token )
      {
         return token is SymbolToken && symbolNumber == ((SymbolToken)token).symbolNumber;
      }

      internal static SymbolToken Parse( LexicalScanner parser )
      {
         Section section = Token.MatchToken( parser, parser.SymbolPattern );
         if( section.IsEmpty )
            return null;

         string text = parser.SourceSection( section );
         // Lowered before numbering so that source symbols match lowered restart symbols in a
         // case-insensitive parser.
         if( !parser.CaseSensitive )
            text = text.ToLower();
         return new SymbolToken( section, text, parser.SymbolTable );
      }

      internal override Element ToElement() { return new Element( symbolNumber, true ); }
   }
}
