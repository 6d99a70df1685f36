using System;
using System.Collections.Generic;
using System.Text;
using Ixdevex.Util;

namespace Ixdevex.Language {

  /// <summary>
  /// Represents the sets of parse states, the transitions from one parse state 
  /// to another, the transits from one production element to another, and the 
  /// first and follow sets of production element transits.  At its core the 
  /// TransitionTable is a group of IDictionary implementors from which many of 
  /// the table's properties are ultimately derived.
  /// </summary>
  /// <remarks>
  /// A TransitionTable is constructed using an instance of <see cref="SyntaxParser" />. 
  /// The TransitionTable and the 
  /// SyntaxParser are almost synomymous, and there is full overlap between the 
  /// API implemented by the two.  If the construction of the table detects a 
  /// conflict in the syntax definition, a ParserConflictException is 
  /// thrown.  The table must be populated with productions, and 
  /// first and follow sets of elements prior to being used.  
  /// After construction, the TransitionTable is used to parse the formal 
  /// language through the <see cref="Parse" /> method.  
  /// </remarks>
  internal class TransitionTable {

    private const int SyntaxError = int.MaxValue;

    SyntaxParser parser;
    Element      startNonTerminal;
    ParseState   startState;

    private IndexedSet<ParseState>   parseStates;
    private Dictionary<Couplet, int> nextStates;
    private List<IProduction>        productionTransits;
    private Dictionary<Element, Set<Element>> firstSets;
    private Dictionary<Element, Set<Element>> followSets;
    private Stack<ParseStackItem>    parseStack;

    private StringBuilder actionHistory;

    /// <summary>
    /// Returns a zero-filled TransitionTable ready to be populated with 
    /// productions.
    /// </summary>
    /// <param name="parser">The SyntaxParser instance responsible for producing a correct 
    /// parse transition table.</param>
    internal TransitionTable(SyntaxParser parser) {

      this.parser = parser;

      parseStates        = new IndexedSet<ParseState>();
      nextStates         = new Dictionary<Couplet, int>();
      productionTransits = new List<IProduction>();
      firstSets          = new Dictionary<Element,Set<Element>>();
      followSets         = new Dictionary<Element,Set<Element>>();
      parseStack         = new Stack<ParseStackItem>();
    }


    /// <summary>
    /// Fills the TransitionTable with parse ParseState objects and 
    /// ProductionTransit objects.  This is done by creating an initial 
    /// configuration with the start production and a zero pointer.  The initial
    /// state and the next state are concatentated to create the entire set of states.
    /// This method should only be called on a zero-filled TransitionTable.
    /// </summary>
    /// <param name="start">The production used to start the entire habitat language 
    /// parse into a very large configuration.</param>
    internal void Populate(Production start) {

      startNonTerminal = start.Lhs;

      //have to put two states in, seperately for initialState, and the 
      //empty production transit.
      startState = new ParseState(parser, new Configuration(start, 0));
      startState.CreateFollowingStates();

      ParseState finalState = new ParseState(parser, new Configuration(start, start.Count));
      this[startState, new Element(start, parser)] = finalState;

      //Create a production transit for each configuration at the start of its
      //production, or just past a leading empty element.
      foreach(ParseState state in parseStates) {
        foreach(Configuration configuration in state) {
          if (!(configuration.ElementIndex != 0 && (configuration.ElementIndex != 1 || configuration.Production[0] != Element.Empty)))
            CreateProductionTransit(configuration.Production, state);
        }
      }
    }


    /// <summary>
    /// Creates an instance of IProductionTransit, populates it with the specified production, and
    /// registers it with the habitat language parser.
    /// </summary>
    /// <param name="production">The production to add to the habitat language parser.</param>
    /// <param name="initialState">The parse state before reduction occurs.</param>
    internal void CreateProductionTransit(Production production, ParseState initialState) {

      //initialize the production transit
      int transitCount = productionTransits.Count;
      ProductionTransit syntaxTransit = new ProductionTransit(production, transitCount, initialState, parser);

      //add it to the productionTransits
      productionTransits.Add(syntaxTransit);

    }


    /// <summary>
    /// Builds the Transition Table's First Sets from its production transits.
    /// </summary>
    internal void CreateFirstSets() {
      parser.CreateFirstSets(productionTransits, firstSets);
    }


    /// <summary>
    /// Builds the Transition Table's Follow Sets from its production transits.
    /// </summary>
    internal void CreateFollowSets() {
      parser.CreateFollowSets(startNonTerminal, productionTransits, followSets, firstSets);
    }


    /// <summary>
    /// Inserts reductions into the transition table that parallel the operator 
    /// precedence found in each production.  When a reduction falls inside the 
    /// follow set of the production element's non terminal, and a conflict arises,
    /// operator precedence is used to determine which reduction, or shift should 
    /// be taken.  Because of left recursive rules, a reduction might occur even 
    /// if the entry for it is currently a shift.
    /// </summary>
    internal string MergeReductions() {

      //The majority of the work is done so that the foreach loop can iterate
      //through the list.
      StringBuilder warnings = new StringBuilder();
      foreach (ProductionTransit transit in productionTransits) {

        //Now that a transits first and follow sets have been created, 
        //the sibling table can be used to get the follow set from 
        //the transit element's non terminal, because creating the 
        //follow set from a ProductionTransit object is destructive.  
        //Note, this for each loop could have been merged with the 
        //previous foreach loop, but its up to the same O(n) performance
        //anyway.
        Set<Element> followSet  = followSets[transit.Lhs];
        ParseState   finalState = transit.FinalState;
        int          finalIndex = parseStates[finalState];
        int          ruleIndex  = transit.OriginalRuleIndex;

        foreach (Element element in followSet) {

          Couplet couplet = new Couplet(finalIndex, element);

          //Lookup the value for the couplet.  
          int nextState;
          if (nextStates.TryGetValue(couplet, out nextState)) {

            //If the next state is either a shift or a different reduction that has 
            //been added, then apply operator precedence.
            if (nextState != -ruleIndex) {
              //Precedence is greater, so record warning and 
              //eat shifts and older reductions.
              if (nextState > 0) {

                warnings.AppendFormat(
                  "Conflict: {0}, {1}.  State: {2}, Element: {3}.  Reduce used.",
                  ItemText(nextState),
                  ItemText(-ruleIndex),
                  finalIndex,
                  element);
                nextStates.Remove(couplet);
                nextStates.Add(couplet, -ruleIndex);

              }

              //The previously recorded next state, presumably a reduction due to 
              //left recursion, is replaced when its production is shorter 
              //than the current production.
              else {
                bool secondIsLess = parser.Productions[-nextState].Count < parser.Productions[ruleIndex].Count  ;
                if (secondIsLess) {
                  nextStates.Remove(couplet);
                  nextStates.Add(couplet, -ruleIndex);
                }
                warnings.AppendFormat(
                  "Conflict: {0}, {1}.  State: {2}, Element: {3}.  {4} used",
                  ItemText(nextState),
                  ItemText(-ruleIndex),
                  finalIndex,
                  element,
                  secondIsLess ? "Second" : "First");
              }
            }
          }

          //If there is no reduction there right now, add one.
          else
            nextStates.Add(couplet, -ruleIndex);


        }
      }

      return (warnings.Length == 0) ? null : warnings.ToString();
      
    }


    /// <summary>
    /// Converts conflict index to text.
    /// </summary>
    /// <param name="conflictItem">Shift or reduction conflict.</param>
    /// <returns>Shift or reduce text.</returns>
    private static string ItemText(int conflictItem) {
      return (conflictItem >= 0) ? "Shift to " + conflictItem.ToString() : "Reduce rule " + (-conflictItem).ToString();
    }


    /// <summary>
    /// Uses the transition table to perform a parse of the supplied tokens.  
    /// If no parse errors occur, the result of the parse is a parse tree
    /// of ProductionTokens.  If there are errors, an ErrorToken instance will
    /// be returned that contains child tokens referring to regions in the 
    /// source text that contain errors.  If the errors are encountered,
    /// the ErrorToken returned will likely contain a tree of ProductionTokens
    /// that were able to be parsed successfully.  There will always be at 
    /// least one child in the returned ErrorToken, which would be the token 
    /// at the EndOfInput if there has been more than one error.  This token
    /// marks the section of source that did not complete parsing.  
    /// The restartTokens parameter is used to get the TransitionTable ready to 
    /// parse again after a parse error occurs.  If a parse error occurs, all 
    /// tokens after the one that caused the error will be ignored until a token 
    /// that occurs inside of this list is encountered.  In effect, this creates
    /// a safe point in the source, where a commpletely different section of 
    /// source can be correctly parsed.
    /// </summary>
    /// <param name="sourceTokens">The array of tokens to be parsed.</param>
    /// <param name="restartTokens">A SymbolToken array of unique tokens to search for 
    /// when a parse error occurs.</param>
    /// <returns>A ProductionToken or ErrorToken.</returns>
    internal Token Parse(List<Token> sourceTokens, List<SymbolToken> restartTokens) {

      //To keep from having to test for the enumeration end, and token not found
      //conditions, just add the token to the array that was not found and 
      //when it is encountered return a ProductionToken instead of an 
      //ErrorToken, since no error actually occurred.
      int  eoiSectionStart     = sourceTokens.Count == 0 ? 0 : sourceTokens[sourceTokens.Count-1].Section.End+1;
      Section endSection = new Section(eoiSectionStart, eoiSectionStart);
      SymbolToken endToken = new SymbolToken(Element.EndOfInput, endSection);
      sourceTokens.Add(endToken);


      //setup the history
      actionHistory = new StringBuilder();
      actionHistory.AppendLine("Action History---------------------");

      parseStack.Push(new ParseStackItem(startState, null));

      //This is the root of the parse tree to use if any errors are encountered.
      //children in this root token will be errors
      ErrorToken root = new ErrorToken();

      //Construct a list iterator, so that error handling has 
      //the capability to search for a restart marker.
      int          tokenIndex = 0;
      int          tokenMax   = sourceTokens.Count;
      Token        token      = null;
      while (tokenIndex < tokenMax) {

        //Get the token
        token = sourceTokens[tokenIndex];

        //Get the next table entry and add it to the history.
        ParseState currState = parseStack.Peek().ParseState;
        int action = this[currState, token];

        AppendToHistory(currState, token, action);

  
        //If the token is not in the table, add an error to the 
        //root error token and search for a token to reset the
        //table to.
        if (action == SyntaxError) {

          //Get the error index and add it to the root error token
          string error = (endToken.SameSymbolAs(token)) ?
            "Unexpected end of source text." :
            "Token unexpected in this context: " + token.ToString() + TopThreeStates();
          root.Add(token.Section, error);

          //set the error index and raise the error event with a constant table
          SyntaxErrorEventArgs sea = new SyntaxErrorEventArgs(currState, token, error, parser);
          parser.RaiseSyntaxError(sea);

          //Perform the restart synchronization

          //first get past the token that did not meet the tables
          //syntax requirements.
          while (tokenIndex < tokenMax && !IsRestartToken(sourceTokens[tokenIndex++], restartTokens));

          //check to see if that was the end of the list already, and if so return the tree
          if (tokenIndex >= tokenMax)
            return root;
          else {

            //Pop states off the stack while the next token is an error in them, keeping the start state.
            while (parseStack.Count > 1 && this[parseStack.Peek().ParseState, sourceTokens[tokenIndex]] == SyntaxError)
              parseStack.Pop();

          }


        }

        //Perform a shift
        else if (action > 0) {
          parseStack.Push(new ParseStackItem(parseStates[action], token));
          tokenIndex++;
        }

        //Perform a reduction
        else if (action < 0) {

          //Get the production at the array at the other end of the negated array 
          //index
          Production temp = (Production) parser.Productions[-action];

          //record it in the ProductionToken for the reduction.
          ProductionToken syn = new ProductionToken(temp);

          //Pop the states of the stack, and add them as sub tokens of the production
          //token.
          foreach (Element element in temp)
            if (!element.IsEmpty)
              syn.Add(parseStack.Pop().Token);

          //Get the state that is going to be given to reduce 
          //to, and add it as a token to the phrase
          ParseState nextState = this[parseStack.Peek().ParseState, temp.Lhs];
          parseStack.Push(new ParseStackItem(nextState, syn));

        }

        //If the action is 0, then the source has been accepted, and the production token 
        //just formed must be returned.
        else // (action == 0)
          return (root.Count <= 0) ? (ProductionToken) parseStack.Pop().Token : (Token) root;

      }


      //Finally, the tokens ran out before the source was accepted.
      string error2 = "Missing token(s) at end of source text.";
      root.Add(endToken.Section, error2);

      SyntaxErrorEventArgs sea2 = new SyntaxErrorEventArgs(null, null, error2, parser);
      parser.RaiseSyntaxError(sea2);

      return root;
    }


    /// <summary>
    /// Appends a table entry to the action history buffer.
    /// </summary>
    /// <param name="state">The state entered.</param>
    /// <param name="token">The token that caused the entry.</param>
    /// <param name="action">The entry in the table.</param>
    private void AppendToHistory(ParseState state, Token token, int action) {

      //Now append it to the history
      actionHistory.Append("State: ");
      actionHistory.Append(state.StateIndex);
      actionHistory.Append("   Token: ");
      actionHistory.Append(token.ToString());
      actionHistory.Append("   Action: ");

      if (action < 0) {
        actionHistory.Append("Reduce ");
        actionHistory.Append(-action);
      }
      else if (action > 0) {
        actionHistory.Append("Shift ");
        actionHistory.Append(action);
      }
      else
        actionHistory.Append("Accept");
      actionHistory.AppendLine();
    }


    /// <summary>
    /// Used with error reporting to display information on the failure.
    /// </summary>
    /// <returns>string block with top three states.</returns>
    private string TopThreeStates() {
      ParseStackItem[] items = parseStack.ToArray();
      return string.Format("  Stack: [{0}] [{1}] [{2}]",
        items.Length > 0 ? (object) items[0] : null,
        items.Length > 1 ? (object) items[1] : null,
        items.Length > 2 ? (object) items[2] : null);
    }


    /// <summary>
    /// The stack as it was when the last parse call was performed.
    /// </summary>
    internal string DumpStack() {
      StringBuilder builder = new StringBuilder();
      builder.AppendLine("Parse Stack-----------------------");

      foreach (ParseStackItem item in parseStack)
        builder.AppendLine(item.ToString());

      return builder.ToString();
    }


    /// <summary>
    /// The most recent parse of a source text.
    /// </summary>
    internal string ActionHistory() {
      return actionHistory.ToString();
    }


    /// <summary>
    /// Checks to see if the supplied token is one of the constant restart tokens.
    /// </summary>
    /// <param name="token">A SymbolToken.</param>
    /// <returns>true if it is a constant synchronizing token, false otherwise.</returns>
    private bool IsRestartToken(Token token, List<SymbolToken> restartTokens) {
      SymbolToken symbolToken = token as SymbolToken;
      if (symbolToken == null)
        return false;

      foreach (SymbolToken temp in restartTokens) {
        if (symbolToken.SameSymbolAs(temp))
          return true;
      }

      return false;
    }


    /// <summary>
    /// Gets and sets endsState transitions for the supplied input element.
    /// </summary>
    internal ParseState this[ParseState initialState, Element inputElement] {
      get {                                                                       
        int stateIndex = parseStates[initialState];
        Couplet couplet = new Couplet(stateIndex, inputElement);
        int transit = nextStates[couplet];
        return parseStates[transit];
      }
      set {
        int initialStateIndex = parseStates.AddIfAbsent(initialState);
        int    endsStateIndex = parseStates.AddIfAbsent(value);
        Couplet couplet = new Couplet(initialStateIndex, inputElement);

        int action;
        if (nextStates.TryGetValue(couplet, out action)) {
          if (action != endsStateIndex)
            throw new ParserConflictException(
              parser,
              initialStateIndex,
              inputElement,
              action,
              endsStateIndex);
        }
        else
          nextStates.Add(couplet, endsStateIndex);
      }
    }


    /// <summary>
    /// The transition table's doesn't care about the types of SymbolTokens, it is a context free 
    /// grammer.
    /// </summary>
    /// <param name="initialState">State to check in.</param>
    /// <param name="inputToken">Token to check for.</param>
    /// <returns>int&gt;0 shift, int&lt;0 reduce using production = -int, int==0 accept
    /// int==int.MaxValue syntax error.</returns>
    internal int this[ParseState initialState, Token inputToken] {
      get {
        int stateIndex = parseStates[initialState];
        Couplet couplet = new Couplet(stateIndex, inputToken.ToElement());
        int action;
        if (nextStates.TryGetValue(couplet, out action))
          return action;

        //if the token is a fixed symbol token, then change the current token anyway 
        //so that parsing can continue.
        if (inputToken is SymbolToken) {
          couplet = new Couplet(stateIndex, Element.SymbolTerminal);
          if (nextStates.TryGetValue(couplet, out action)) {
            ((SymbolToken) inputToken).FixedSymbol = false;
            return action;
          }
        }

        return SyntaxError;
      }
    }


    /// <summary>
    /// Checks to see if this ParseState is in this object.
    /// </summary>
    internal bool Contains(ParseState state) {
      return parseStates.Contains(state);
    }


    /// <summary>
    /// ParserState's StateIndex.  Allows for a better count of ParseStates to estimate
    /// languge complexity.
    /// </summary>
    internal int StateIndex(ParseState state) {
      return parseStates[state];
    }


    /// <summary>
    /// Appends a longhand representation of the transition table to the
    /// supplied string builder.  This is used by the parser debug
    /// output functionality to create an analysis of the state of the
    /// parser.
    /// </summary>
    /// <param name="builder">To append text to.</param>
    internal void AppendString(StringBuilder builder) {

      builder.AppendLine("Parse States--------------");

      //1. append the parse states.
      foreach (ParseState state in parseStates)
        state.AppendString(builder);

      builder.AppendLine();
      builder.AppendLine("Transitions---------------");

      //2. append contents of the next states table.
      foreach (KeyValuePair<Couplet, int> transition in nextStates) {
        transition.Key.AppendString(builder, parser);
        builder.Append(" -> ");
        builder.AppendLine(transition.Value.ToString());
      }

      builder.AppendLine();
      builder.AppendLine("Production Transits-------");

      //3. Append the production transits
      foreach (ProductionTransit transit in productionTransits)
        transit.AppendString(builder, this, parser);

      builder.AppendLine();
      builder.AppendLine("Transit First Sets--------");

      //4. Append the first sets
      foreach (KeyValuePair<Element, Set<Element>> firstSet in firstSets) {
        ((ElementTransit) firstSet.Key).AppendString(builder, this, parser);
        builder.AppendLine();
        foreach (Element element in firstSet.Value) {
          builder.Append("  ");
          element.AppendString(builder, this, parser);
        }
        builder.AppendLine();
      }

      builder.AppendLine();
      builder.AppendLine("Transit Follow Sets-------");

      //5. Append the follow sets
      foreach (KeyValuePair<Element, Set<Element>> followSet in followSets) {
        ((ElementTransit) followSet.Key).AppendString(builder, this, parser);
        builder.AppendLine();
        foreach (Element element in followSet.Value) {
          builder.Append("  ");
          element.AppendString(builder, this, parser);
        }
        builder.AppendLine();
      }

    }


    /// <summary>
    /// Facility needed to encapulate the set of preamble data needed 
    /// to create a transition from one state to another.  The nextStates
    /// Dictionary uses this object as the key type.
    /// </summary>
    private struct Couplet : IEquatable<Couplet> {

      //////////fields
      int initialIndex;
      Element inputElement;


      //////////constructors
      internal Couplet(int initialIndex, Element inputElement) {
        this.initialIndex  = initialIndex;
        this.inputElement  = inputElement;
      }


      /////////properties
      internal int InitialIndex {
        get{return initialIndex;}
      }
      internal Element InputElement {
        get{return inputElement;}
      }



      /////////methods implementing IEquatable
      public static bool operator==(Couplet a, Couplet b) {
        return
          a.initialIndex == b.initialIndex &&
          a.inputElement == b.inputElement;
      }

      public static bool operator!=(Couplet a, Couplet b) {
        return
          a.initialIndex != b.initialIndex ||
          a.inputElement != b.inputElement;
      }

      public override bool Equals(object obj) {
        if (!(obj is Couplet))
          return false;

        return (Couplet) obj == this;
      }

      public override int GetHashCode() {
        return initialIndex << 16 ^ inputElement.GetHashCode();
      }

      public bool Equals(Couplet other) {
        return this == other;
      }



      //////////methods
      public override string ToString() {
        return "[" + initialIndex + ", " + inputElement.ToString() + "]";
      }

      public void AppendString(StringBuilder builder, SyntaxParser parser) {
        builder.Append('[');
        builder.Append(initialIndex);
        builder.Append(", ");
        inputElement.AppendString(builder, null, parser);
        builder.Append(']');
      }




    }

  }
}
