/*
 * Rebuilds a production as the path it takes through the transition table from a starting state,
 * so the same production reached from different states becomes different transit productions. It
 * implements IProduction, which lets SyntaxParser's first and follow set computations run over
 * these paths the same way as over plain productions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Ixdevex.Language
{
   internal class ProductionTransit : IProduction
   {
      Production original;
      int ruleIndex;
      ElementTransit lhs;
      List<ElementTransit> rhs;
      SyntaxParser parser;

      /// <summary>
      /// The left side records the transition on the production's element from initialState. Each
      /// right-side element then steps from the current state, and an empty element leaves the
      /// state unchanged. Example: with elements a b from state 0, a leads 0 to s1, b leads s1 to
      /// s2, and FinalState is s2.
      /// </summary>
      internal ProductionTransit( Production production, int ruleIndex, ParseState initialState, SyntaxParser parser )
      {
         this.original = production;
         this.ruleIndex = ruleIndex;
         this.parser = parser;

         TransitionTable transitionTable = parser.TransitionTable;
         
         ParseState transitionState = transitionTable[initialState, new Element( production, parser )];
         this.lhs = new ElementTransit( production.Lhs, initialState, transitionState );

         rhs = new List<ElementTransit>( production.Count );
         foreach( Element element in production ) {
            transitionState = element.IsEmpty ? initialState : transitionTable[initialState, element];
            rhs.Add( new ElementTransit( element, initialState, transitionState ) );
            initialState = transitionState;
         }
      }

      public int Count { get { return rhs.Count; } }
      public Element Lhs { get { return lhs; } }

      public string Name { get { return parser.NtName( lhs.NonTerminalIndex ); } }
      public int RuleIndex { get { return ruleIndex; } }

      public Element this[int index] { get { return rhs[index]; } }
      public SyntaxParser Parser { get { return parser; } }

      /// <summary>
      /// Reads the last right-side element, so it requires at least one.
      /// </summary>
      internal ParseState FinalState { get { return rhs[rhs.Count - 1].NextState; } }
      internal int OriginalRuleIndex { get { return original.RuleIndex; } }

      internal void AppendString( StringBuilder builder, TransitionTable transitionTable, SyntaxParser parser )
      {
         lhs.AppendString( builder, transitionTable, parser );
         builder.Append( "   -> " );
         foreach( ElementTransit element in rhs ) {
            builder.Append( "  " );
            element.AppendString( builder, transitionTable, parser );
         }
         builder.AppendLine();
      }

      public IEnumerator<Element> GetEnumerator()
      {
         foreach( ElementTransit element in rhs )
            yield return element;
      }

      System.Collections.IEnumerator IEnumerable.GetEnumerator() { return rhs.GetEnumerator(); }

      /// <summary>
      /// Copies the elements from index onward into a new array; an index equal to Count gives an
      /// empty array.
      /// </summary>
      public IEnumerable<Element> ElementsFrom( int index )
      {
         Element[] elements = new Element[rhs.Count - index];
         for( int i = index, j = 0; i < Count; i++, j++ )
            elements[j] = rhs[i];
         return elements;
      }
   }
}
