/*
 * Ties a grammar element to one step of the transition table: the state it is read from and the
 * state it leads to. ProductionTransit builds one for the left side and one for each right-side
 * element, and two transits are equal only when the element and both states match.
 */
using System;
using System.Text;

namespace Ixdevex.Language
{
   internal class ElementTransit : Element, IEquatable<ElementTransit>
   {
      ParseState initialState;
      ParseState nextState;

      internal ElementTransit( Element element, ParseState initialState, ParseState nextState ) : base( element )
      {
         this.initialState = initialState;
         this.nextState = nextState;
      }

      internal ParseState InitialState { get { return initialState; } }
      internal ParseState NextState { get { return nextState; } }

      public static bool operator ==( ElementTransit a, ElementTransit b )
      {
         return (Element)a == (Element)b && a.initialState == b.initialState && a.nextState == b.nextState;
      }

      public static bool operator !=( ElementTransit a, ElementTransit b )
      {
         return !(a == b);
      }

      public override bool Equals( object obj )
      {
         return obj is ElementTransit ? (ElementTransit)obj == this : false;
      }

      public override int GetHashCode()
      {
         // Combines the three hashes with XOR, which stays consistent with equality because equal
         // transits have equal parts.
         return base.GetHashCode() ^ initialState.GetHashCode() ^ nextState.GetHashCode();
      }

      public bool Equals( ElementTransit other )
      {
         return this == other;
      }

      /// <summary>
      /// Prints the step as start state, element and next state, using state indices from the given
      /// table, for example 4 x 7.
      /// </summary>
      internal override void AppendString( StringBuilder builder, TransitionTable transitionTable, SyntaxParser parser )
      {
         builder.Append( transitionTable.StateIndex( initialState ) );
         builder.Append( ' ' );
         base.AppendString( builder, null, parser );
         builder.Append( ' ' );
         builder.Append( transitionTable.StateIndex( nextState ) );
      }
   }
}
