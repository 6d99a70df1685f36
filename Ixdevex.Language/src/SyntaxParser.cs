/*
 * Holds a grammar as numbered productions over shared name sets of non-terminals and terminals,
 * turns it into LR parse tables, and drives scanning, parsing and code generation. Productions are
 * created with CreateProduction. CreateParser then fills the transition table, computes first and
 * follow sets for both the grammar and the table, merges reductions and binds generator methods.
 * Only after that can Parse and GenerateCode run. GenerateParser bootstraps this process: a parser
 * built by GrammarGenerator reads the grammar text, and its generated output is itself a
 * SyntaxParser. The terminals set is shared with the scanner and every SymbolToken, so one symbol
 * text always maps to one number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Reflection;

using Ixdevex.Util;

namespace Ixdevex.Language
{
   public class SyntaxParser
   {
      /// <summary>
      /// Indexed by rule number: CreateProduction gives each production the list count at the time
      /// it is added, so productions[0] is the first one created.
      /// </summary>
      private List<IProduction> productions;
      private Production start;
      IndexedSet<string> nonTerminals;
      IndexedSet<string> terminals;
      TransitionTable transitionTable;
      /// <summary>
      /// Keyed by each production's left-hand side; filled by CreateFirstSets and CreateFollowSets
      /// during CreateParser and printed by DumpString.
      /// </summary>
      Dictionary<Element, Set<Element>> ntFirstSets;
      Dictionary<Element, Set<Element>> ntFollowSets;
      IGeneratorClass generator;
      /// <summary>
      /// When false, restart symbols and scanned source symbols are both lowered before they are
      /// numbered in terminals.
      /// </summary>
      bool caseSensitive;
      string symbolPattern;

      public string SymbolPattern
      {
         get { return symbolPattern; }
         set { symbolPattern = value; }
      }

      public event SyntaxErrorEventHandler SyntaxError;
      /// <summary>
      /// With no handler attached the error is dropped; otherwise every handler receives this
      /// parser as sender.
      /// </summary>
      internal void RaiseSyntaxError( SyntaxErrorEventArgs args )
      {
         if( SyntaxError != null ) SyntaxError( this, args );
      }

      public SyntaxParser()
      {
         productions = new List<IProduction>();
         nonTerminals = new IndexedSet<string>();
         terminals = new IndexedSet<string>();
         // Takes index 0 in both name sets before any real name is added, so the first real
         // non-terminal and terminal are not numbered 0.
         nonTerminals.Add( "" );
         terminals.Add( "" );
         transitionTable = new TransitionTable( this );
         ntFirstSets = new Dictionary<Element, Set<Element>>();
         ntFollowSets = new Dictionary<Element, Set<Element>>();
         caseSensitive = true;
      }

      /// <summary>
      /// The overloads without a caseSensitive flag parse case-sensitively; the file variants read
      /// the whole file into memory first.
      /// </summary>
      public static bool GenerateParserFromFile( string grammarFile, IGeneratorClass targetGenerator,
         out SyntaxParser generatedParser, out ErrorToken errors )
      {
         return GenerateParser( File.ReadAllText( grammarFile ), targetGenerator, true, out generatedParser, out errors );
      }

      public static bool GenerateParserFromFile( string grammarFile, IGeneratorClass targetGenerator, bool caseSensitive,
         out SyntaxParser generatedParser, out ErrorToken errors )
      {
         return GenerateParser( File.ReadAllText( grammarFile ), targetGenerator, caseSensitive, out generatedParser, out errors );
      }

      public static bool GenerateParser( string grammar, IGeneratorClass targetGenerator,
         out SyntaxParser generatedParser, out ErrorToken errors )
      {
         return GenerateParser( grammar, targetGenerator, true, out generatedParser, out errors );
      }

      public static bool GenerateParser( string grammar, IGeneratorClass targetGenerator, bool caseSensitive,
         out SyntaxParser generatedParser, out ErrorToken errors )
      {
         // generatedParser stays null whenever the grammar text fails to parse.
         generatedParser = null;

         // Builds the bootstrap parser that reads grammar notation; GrammarGenerator supplies both
         // its productions and the generator methods its parse tree calls.
         SyntaxParser grammarParser = new SyntaxParser();
         GrammarGenerator grammarGenerator = new GrammarGenerator( grammarParser, caseSensitive );
         Production grammarStart = grammarGenerator.CreateProductions( grammarParser );

         grammarParser.CreateParser( grammarStart, grammarGenerator );

         // In grammar text any run of non-whitespace characters is a symbol, and ';' is the
         // restart symbol used to resume after a syntax error.
         grammarParser.symbolPattern = @"\S+";
         Token result = grammarParser.Parse( grammar, ";" );

         errors = null;
         // Scanner or parser errors in the grammar end here with false and the ErrorToken.
         if( result is ErrorToken ) {
            errors = (ErrorToken)result;
            return false;
         }

         // Running the grammar generator's passes over the grammar's parse tree yields a
         // GeneratedToken wrapping the new SyntaxParser, whose first production is then used as
         // its start rule.
         result = grammarParser.GenerateCode( (ProductionToken)result );
         generatedParser = (SyntaxParser)((GeneratedToken)result).Generated;
         generatedParser.caseSensitive = caseSensitive;
         // Problems reported by MergeReductions do not make the result false: the method still
         // returns true and passes that text back through errors, so callers must check errors
         // even on success.
         string grammarErrors = generatedParser.CreateParser( (Production)generatedParser.productions[0], targetGenerator );

         errors = grammarErrors == null ? null : new ErrorToken( Section.Empty, grammarErrors );

         return true;
      }

      /// <summary>
      /// Numbers the non-terminal on first use, so several productions for one non-terminal share
      /// its index while each gets its own rule index; for example, the third production created
      /// has rule index 2.
      /// </summary>
      public Production CreateProduction( string nonTerminal )
      {
         int nonTerminalIndex = nonTerminals.AddIfAbsent( nonTerminal );
         int ruleIndex = productions.Count;
         Production production = new Production( nonTerminalIndex, ruleIndex, this );
         productions.Add( production );
         return production;
      }

      /// <summary>
      /// Order matters: the transition table is populated before its own first and follow sets are
      /// built, and grammar first sets must exist before follow sets, which read them. Each
      /// production whose name matches a public method on the generator gets that method bound as
      /// its GenerateCode delegate; productions without one are left unchanged. Type.GetMethod
      /// throws if the name is overloaded, and CreateDelegate throws if the signature does not fit
      /// CodeGenerator. Returns the MergeReductions text, or null.
      /// </summary>
      public string CreateParser( Production start, IGeneratorClass generator )
      {
         this.start = start;
         this.generator = generator;
         transitionTable.Populate( start );

         CreateFirstSets( productions, ntFirstSets );
         transitionTable.CreateFirstSets();
         CreateFollowSets( start.Lhs, productions, ntFollowSets, ntFirstSets );
         transitionTable.CreateFollowSets();

         string errors = transitionTable.MergeReductions();

         Type generatorType = generator.GetType();
         foreach( Production production in productions ) {
            MethodInfo generatorMethod = generatorType.GetMethod( production.Name );
            if( generatorMethod != null )
               production.GenerateCode = (CodeGenerator)Delegate.CreateDelegate( typeof( CodeGenerator ), generator, generatorMethod );
         }

         return errors;
      }

      public Token ParseFile( string sourceFile, string restartSymbols )
      {
         return Parse( File.ReadAllText( sourceFile ), restartSymbols );
      }

      /// <summary>
      /// Requires CreateParser to have run. Returns an ErrorToken if scanning fails, otherwise
      /// whatever the transition table produces; only a ProductionToken result gets its tree
      /// normalised.
      /// </summary>
      public Token Parse( string sourceText, string restartSymbols )
      {
         if( !caseSensitive )
            restartSymbols = restartSymbols.ToLower();
         List<SymbolToken> restarts = new List<SymbolToken>();
         // Split() breaks on any whitespace and can yield empty entries, which are skipped; for
         // example, "; end" gives two restart tokens. Each restart is numbered in terminals and
         // added there if the grammar lacks it.
         foreach( string restart in restartSymbols.Split() )
            if( !String.IsNullOrEmpty( restart ) )
               restarts.Add( new SymbolToken( Section.Empty, restart, terminals ) );

         LexicalScanner parser = new LexicalScanner( sourceText, terminals, caseSensitive, symbolPattern );
         if( !parser.Scan() )
            return new ErrorToken( parser.ErrorTokens );

         Token output = transitionTable.Parse( parser.OutputTokens, restarts );

         if( output is ProductionToken )
            ((ProductionToken)output).NormaliseTokenTree();

         return output;
      }

      /// <summary>
      /// Walks the whole tree once per pass, setting CurrentPass first so generator methods can
      /// tell passes apart; only the last pass's result is returned, and zero passes return null.
      /// </summary>
      public Token GenerateCode( ProductionToken parseOutput )
      {
         int numberOfPasses = generator.NumberOfPasses;
         Token result = null;
         for( int pass = 0; pass < numberOfPasses; pass++ ) {
            generator.CurrentPass = pass;
            result = parseOutput.Generate();
         }
         return result;
      }

      // Compute the first sets of the source grammar's non-terminals (not the source syntax LR parser) using the 
      // simplified algorithm that only supports GR(0)

      internal void CreateFirstSets( List<IProduction> productions, Dictionary<Element, Set<Element>> firstSets )
      {
         // Every left-hand side needs a set before any lookup, because AddFirstsFor throws on a
         // non-terminal that has none.
         foreach( IProduction production in productions )
            firstSets[production.Lhs] = new Set<Element>();

         // Repeats full sweeps until one adds nothing; sets only grow and are bounded by the
         // number of elements, so the loop ends.
         bool setsChanged;
         do {
            int setsAdded = 0;
            foreach( IProduction production in productions )
               setsAdded += AddFirstsFor( production, firstSets[production.Lhs], firstSets );

            setsChanged = setsAdded > 0;
         } while( setsChanged );
      }

      /// <summary>
      /// Add the first set of a sequence of elements
      /// </summary>
      /// <param name="elements">sequence of elements</param>
      /// <param name="set">where first set is to be added</param>
      /// <param name="firstSets">the table of first sets for the grammar syntax</param>

      private int AddFirstsFor( IEnumerable<Element> elements, Set<Element> set, Dictionary<Element, Set<Element>> firstSets )
      {
         int setsAdded = 0;
         bool firstAllEmpty = true;
         foreach( Element element in elements ) {
            if( element.IsTerminalOrEmpty ) {
               // Stores a plain Element copy, so a transit element enters the set as a bare
               // element without its states.
               Element newElement = new Element( element );
               setsAdded += set.Contains( newElement ) ? 0 : 1;
               set.Add( newElement );
               firstAllEmpty = false;
               break;
            }

            Set<Element> elementFirsts;
            if( !firstSets.TryGetValue( element, out elementFirsts ) )
               throw new InvalidOperationException( "First set not found for non terminal: " + element.ToString() );

            setsAdded += set.AddRangeExcept( elementFirsts, Element.Empty );
            if( !elementFirsts.Contains( Element.Empty ) ) {
               firstAllEmpty = false;
               break;
            }
         }

         if( firstAllEmpty && !set.Contains( Element.Empty ) ) {
            set.Add( Element.Empty );
            setsAdded++;
         }

         return setsAdded;
      }

      // Compute the follow sets of the source grammar's non-terminals (not the source syntax LR parser) using the 
      // simplified algorithm that only supports GR(0)

      internal void CreateFollowSets( Element start, List<IProduction> productions, Dictionary<Element, Set<Element>> followSets,
         Dictionary<Element, Set<Element>> firstSets )
      {
         foreach( IProduction production in productions ) {
            Set<Element> set = new Set<Element>();
            // Compared by non-terminal index rather than by element, so any element for the start
            // non-terminal matches whatever its other fields.
            if( production.Lhs.NonTerminalIndex == start.NonTerminalIndex )
               set.Add( Element.EndOfInput );
            followSets[production.Lhs] = set;
         }

         bool setsChanged;
         do {
            int setsAdded = 0;
            foreach( IProduction production in productions ) {
               int elements = production.Count;
               // Example: for X -> a B C with C able to derive Empty, FOLLOW(B) gains FIRST(C)
               // and, because C is nullable, FOLLOW(X); FOLLOW(C) gains FOLLOW(X) because C is
               // last.
               for( int i = 0; i < elements; i++ ) {
                  Element element = production[i];
                  if( element.IsNonTerminal ) {
                     // Throws if a non-terminal on a right side never appears on a left side,
                     // since only left sides get follow sets.
                     Set<Element> elementFollows = followSets[element];
                     bool allFollow = i == elements - 1;

                     if( i < elements - 1 ) {
                        Set<Element> elementFirsts = new Set<Element>();
                        AddFirstsFor( production.ElementsFrom( i + 1 ), elementFirsts, firstSets );
                        setsAdded += elementFollows.AddRange( elementFirsts );

                        allFollow = elementFirsts.Contains( Element.Empty );
                     }

                     if( allFollow )
                        setsAdded += elementFollows.AddRange( followSets[production.Lhs] );
                  }
               }
            }

            setsChanged = setsAdded > 0;
         } while( setsChanged );
      }

      internal string NtName( int ntIndex ) { return nonTerminals[ntIndex]; }

      public IndexedSet<string> NonTerminals { get { return nonTerminals; } }
      public IndexedSet<string> Terminals { get { return terminals; } }

      public List<IProduction> Productions { get { return productions; } }
      internal TransitionTable TransitionTable { get { return transitionTable; } }

      /// <summary>
      /// Builds a text listing of names, productions, first and follow sets and the transition
      /// table for inspection; the sets print in dictionary order.
      /// </summary>
      public string DumpString( string header )
      {
         StringBuilder builder = new StringBuilder();

         builder.AppendLine( header );
         builder.AppendLine();
         builder.AppendLine( "Nonterminals-----------" );
         int i = 0;
         foreach( string nonTerminal in nonTerminals ) {
            builder.Append( i++ );
            builder.Append( " " );
            builder.AppendLine( nonTerminal );
         }

         builder.AppendLine();
         builder.AppendLine( "Terminals--------------" );
         i = 0;
         foreach( string terminal in terminals ) {
            builder.Append( i++ );
            builder.Append( " " );
            builder.AppendLine( terminal );
         }

         builder.AppendLine();
         builder.AppendLine( "Productions------------" );
         i = 0;
         foreach( Production production in productions ) {
            builder.Append( i++ );
            builder.Append( " " );
            production.AppendString( builder );
         }

         builder.AppendLine();
         builder.AppendLine( "First Sets-------------" );
         foreach( KeyValuePair<Element, Set<Element>> set in ntFirstSets ) {
            set.Key.AppendString( builder, null, this );
            builder.AppendLine();
            foreach( Element symbol in set.Value ) {
               builder.Append( "  " );
               symbol.AppendString( builder, null, this );
            }
            builder.AppendLine();
         }

         builder.AppendLine();
         builder.AppendLine( "Follow Sets------------" );
         foreach( KeyValuePair<Element, Set<Element>> set in ntFollowSets ) {
            set.Key.AppendString( builder, null, this );
            builder.AppendLine();
            foreach( Element symbol in set.Value ) {
               builder.Append( "  " );
               symbol.AppendString( builder, null, this );
            }
            builder.AppendLine();
         }

         builder.AppendLine();
         transitionTable.AppendString( builder );

         return builder.ToString();
      }
   }
}
