using System;
using System.Text;

namespace Ixdevex.Language {
  /// <summary>
  /// Categorizes elements as one of terminal, nonterminal, or special
  /// in order to validate elements used in a language's syntax.
  /// </summary>
  public class Element : IEquatable<Element> {

    // Internally representation is signed.
    //
    // Positive   =      terminal, an index into parser's terminals array
    // Negative   =   non terminal index, an index into a non terminal set.
    // Zero       =   empty
    //
    // Special ones are lumped at the top of integer space.
    //
    // SymbolTerminal      =   0x10000000,
    // StringTerminal      =   0x20000000,
    // IntegerTerminal     =   0x30000000,
    // FloatingTerminal    =   0x40000000,
    // DateTimeTerminal    =   0x50000000,
    // EndOfInput          =   0x60000000,

    //private constants representing the possible tokens
    private const int symbolTerminal   = 0x10000000;  //268,435,456
    private const int stringTerminal   = 0x20000000;  //536,870,912
    private const int integerTerminal  = 0x30000000;  //805,306,368
    private const int floatingTerminal = 0x40000000;  //1,073,741,824
    private const int dateTimeTerminal = 0x50000000;  //1,342,177,280
    private const int endOfInput       = 0x60000000;  //1,610,612,736

    private const int minSpecial = symbolTerminal;    //268,435,456
    private const int maxSpecial = endOfInput;        //1,610,612,736

    private int value;

    /// <summary>
    /// Internal constructor taking a production, whose non terminal is used, or
    /// a string, which is registered as a terminal with the parser.
    /// </summary>
    internal Element(object obj, SyntaxParser parser) {
      if (obj is Production)
        this.value = ((Production) obj).Lhs.value;
      else if (obj is string)
        this.value = parser.Terminals.AddIfAbsent((string) obj);
      else
        throw new ArgumentException("Invalid production element type");
    }

    /// <summary>
    /// Internal constructor taking the terminal/nonterminal index, and if it's a terminal.
    /// </summary>
    internal Element(int value, bool terminal) {
      this.value = terminal ? value : -value;
    }

    /// <summary>
    /// Internal constructor
    /// </summary>
    internal Element(Element element) {
      this.value = element.value;
    }

    //"constructors", multiple, but they're constants.
    public static readonly Element SymbolTerminal   = new Element(symbolTerminal,   true);
    public static readonly Element StringTerminal   = new Element(stringTerminal,   true);
    public static readonly Element IntegerTerminal  = new Element(integerTerminal,  true);
    public static readonly Element FloatingTerminal = new Element(floatingTerminal, true);
    public static readonly Element DateTimeTerminal = new Element(dateTimeTerminal, true);
    public static readonly Element EndOfInput       = new Element(endOfInput,       true);
    public static readonly Element Empty            = new Element(0,                true);

    /// <summary>
    /// Tests to see if this element represents empty.
    /// </summary>
    public bool IsEmpty {
      get {return value == 0;}
    }


    /// <summary>
    /// Tests to see if this element represents a non terminal.
    /// </summary>
    public bool IsNonTerminal {
      get{return value < 0;}
    }


    /// <summary>
    /// Tests to see if this element represents a terminal.
    /// </summary>
    public bool IsTerminal {
      get{return value > 0;}
    }


    /// <summary>
    /// Tests to see if this element represents a terminal or empty
    /// </summary>
    public bool IsTerminalOrEmpty {
      get{return value >= 0;}
    }


    /// <summary>
    /// Tests to see if the element represents a token terminal, and not a fixed terminal.
    /// </summary>
    public bool IsTokenTerminal {
      get {
        return value >= minSpecial && value <= maxSpecial;
      }
    }


    /// <summary>
    /// Tests to see if the element represents a fixed terminal, and not a token
    /// terminal.
    /// </summary>
    public bool IsFixedTerminal {
      get{return IsTerminal && !IsTokenTerminal;}
    }



    /// <summary>
    /// Returns the terminal index, or throws an exception.
    /// </summary>
    internal int TerminalValue {
      get{
        if (IsTerminal)
          return this.value;

        throw new ArgumentException("Element is not a terminal");
      }
    }


    /// <summary>
    /// Returns terminal index as int, throws an exception if this is not a fixed terminal.
    /// </summary>
    internal int FixedTerminalIndex {
      get {
        if (IsFixedTerminal)
          return this.value;

        throw new ArgumentException("Element is not a fixed terminal");
      }
    }



    /// <summary>
    /// Returns the non terminal index, or throws an exception.
    /// </summary>
    internal int  NonTerminalIndex {
      get{
        if (IsNonTerminal)
          return -this.value;

        throw new ArgumentException("Element is not a non terminal");
      }
    }


    /// <summary>
    /// Returns the 0 to int.MaxValue-268435456 representation, or throws an 
    /// exception.
    /// </summary>
    internal int TerminalOrEmptyValue {
      get{
        if (IsNonTerminal)
          throw new ArgumentException("Element is not empty");
        return value;
      }
    }


    /// <summary>
    /// String text of token.
    /// </summary>
    internal string TokenTerminalText {
      get {
        switch(value) {
          case symbolTerminal:
            return "<symbol>";

          case stringTerminal:
            return "<string>";

          case integerTerminal:
            return "<integer>";

          case floatingTerminal:
            return "<floating>";

          case dateTimeTerminal:
            return "<datetime>";

          case endOfInput:
            return "<endofinput>";

          default:
            throw new ArgumentException("Must be a special integer value");
        }
      }
    }



    //////////////// Static and Override Methods ////////////////

    public static bool operator==(Element a, Element b) {
      return a.value == b.value;
    }
    public static bool operator!=(Element a, Element b) {
      return (a.value != b.value);
    }


    public override bool Equals(object obj) {
      if (!(obj is Element))
        return false;
      return ((Element)obj) == this;
    }

    public override int GetHashCode() {
      return value.GetHashCode();
    }

    public bool Equals(Element other) {
      return this == other;
    }

    public override string ToString() {
      if (this.IsFixedTerminal)
        return "T " + this.value;
      else if (this.IsEmpty)
        return "<empty>";
      else if (this.IsNonTerminal)
        return "NT " + (-this.value);
      else if (this.IsTokenTerminal)
        return this.TokenTerminalText;
      else
        return "?";
    }



    /// <summary>
    /// Appends text of the element to a string builder.
    /// </summary>
    internal virtual void AppendString(StringBuilder builder, TransitionTable transitionTable, SyntaxParser parser) {
      if (this.IsFixedTerminal) {
        builder.Append("\"");
        builder.Append(parser.Terminals[this.value]);
        builder.Append("\"");
      }
      else if (this.IsEmpty)
        builder.Append("<empty>");
      else if (this.IsNonTerminal)
        builder.Append(parser.NonTerminals[-this.value]);
      else if (this.IsTokenTerminal)
        builder.Append(this.TokenTerminalText);
    }



  }
}
