/*
 * Represents an LR item: a production plus a dot position, where elementIndex counts the elements
 * already matched. Equality, hashing and ordering use only the rule index and dot position, so
 * productions must have distinct rule indices, and comparisons never look at production contents.
 * Items sort by rule first and then by dot position.
 */
using System;
using System.Text;

namespace Ixdevex.Language
{
   internal struct Configuration : IComparable<Configuration>, IEquatable<Configuration>
   {
      Production production;
      int elementIndex;

      internal Configuration( Production production, int elementIndex )
      {
         this.production = production;
         this.elementIndex = elementIndex;
      }

      internal int RuleIndex { get { return production.RuleIndex; } }
      internal Production Production { get { return production; } }
      internal int ElementIndex { get { return elementIndex; } }
      /// <summary>
      /// Only meaningful while the item is not matched, since the dot must sit before an element.
      /// </summary>
      internal Element NextElement { get { return production[elementIndex]; } }

      /// <summary>
      /// Returns a new item with the dot one step to the right; the struct itself never changes.
      /// </summary>
      internal Configuration Shift()
      {
         if( IsMatched )
            throw new InvalidOperationException( "Cannaot shift matched configuration" );
         return new Configuration( production, elementIndex + 1 );
      }

      internal bool IsMatched { get { return elementIndex == production.Count; } }

      public static bool operator ==( Configuration a, Configuration b )
      {
         return a.RuleIndex == b.RuleIndex && a.elementIndex == b.elementIndex;
      }

      public static bool operator !=( Configuration a, Configuration b )
      {
         return a.RuleIndex != b.RuleIndex || a.elementIndex != b.elementIndex;
      }

      public override bool Equals( object obj )
      {
         return obj is Configuration ? (Configuration)obj == this : false;
      }

      public override int GetHashCode()
      {
         // Puts the rule index in the high bits and the dot position in the low 16 bits: rule 3 at
         // position 2 hashes to 196610.
         return (production.RuleIndex << 16) | elementIndex;
      }

      public bool Equals( Configuration other )
      {
         return this == other;
      }

      public int CompareTo( Configuration other )
      {
         int result = RuleIndex.CompareTo( other.RuleIndex );
         return result != 0 ? result : elementIndex.CompareTo( other.elementIndex );
      }

      public override string ToString()
      {
         return RuleIndex.ToString() + " " + elementIndex.ToString();
      }

      /// <summary>
      /// For dot position 1 in a rule with elements a b c the body prints as a • b c, and a matched
      /// item ends with a trailing •.
      /// </summary>
      internal void AppendString( StringBuilder builder, SyntaxParser parser )
      {
         builder.Append( "    " );
         builder.Append( production.Name );
         builder.Append( " -> " );
         for( int i = 0; i < production.Count; i++ ) {
            if( i == elementIndex )
               builder.Append( "• " );
            production[i].AppendString( builder, null, parser );
            builder.Append( ' ' );
         }
         if( elementIndex == production.Count )
            builder.Append( "•" );
         builder.AppendLine();
      }
   }
}
