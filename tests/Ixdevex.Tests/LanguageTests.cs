/*
 * Generates a parser from a small grammar with SyntaxParser.GenerateParser, parses text with it,
 * and runs an IGeneratorClass over the resulting production tree. AssignmentGenerator has methods
 * named after the grammar's rules. Assignment records each value in a shared dictionary, and
 * Assignments wraps that dictionary in a GeneratedToken. The tests cover case-insensitive
 * keywords, a malformed grammar, and the ErrorToken results for a syntax error, empty text and a
 * character the scanner rejects.
 */
using System.Collections.Generic;
using System.Linq;
using Ixdevex.Language;
using Xunit;

namespace Ixdevex.Tests
{
    /// <summary>
    /// A generator for the assignment grammar below: each Assignment stores its value by name,
    /// Assignments hands the collected values back.
    /// </summary>
    public class AssignmentGenerator : IGeneratorClass
    {
        /// <summary>
        /// Keyed by symbol text, so a repeated name keeps its last value; the tests expect integers
        /// as long.
        /// </summary>
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public int CurrentPass { get; set; }
        public int NumberOfPasses { get { return 1; } }

        public Token Assignments(ProductionToken productionToken)
        {
            return new GeneratedToken(productionToken, Values);
        }

        public Token Assignment(ProductionToken productionToken)
        {
            // Once the quoted fixed symbols are removed, index 0 is the symbol and index 1 the
            // value: "let a = 1 ;" leaves a and 1.
            productionToken.RemoveFixedSymbols();
            Token value = productionToken[1];
            // Any value that is not an IntegerToken is cast to StringToken, the only other kind
            // the grammar allows.
            Values[productionToken.SymbolValue(0)] = value is IntegerToken
                ? (object)((IntegerToken)value).Value
                : ((StringToken)value).Value;
            return null;
        }
    }

    public class LanguageTests
    {
        // The first rule is the one-element wrapper that the parser accepts on.
        const string AssignmentGrammar =
            "Program = Assignments ;\n" +
            "Assignments = Assignment { Assignment } ;\n" +
            "Assignment = [ \"let\" ] <symbol> \"=\" ( <integer> | <string> ) \";\" ;\n";

        static SyntaxParser Generate(string grammar, IGeneratorClass generator, bool caseSensitive = true)
        {
            SyntaxParser parser;
            ErrorToken errors;
            Assert.True(SyntaxParser.GenerateParser(grammar, generator, caseSensitive, out parser, out errors));
            Assert.Null(errors);
            // Words, or a single "=" or ";", are scanned as symbols.
            parser.SymbolPattern = @"\w+|[=;]";
            return parser;
        }

        [Fact]
        public void GeneratedParserParsesTextAndRunsTheGenerator()
        {
            var generator = new AssignmentGenerator();
            SyntaxParser parser = Generate(AssignmentGrammar, generator);

            // The optional "let" may appear or not; the expected values are a=1, b="two" and c=-3.
            Token tree = parser.Parse("let a = 1 ; b = \"two\" ; let c = -3 ;", ";");
            Token result = parser.GenerateCode(Assert.IsType<ProductionToken>(tree));

            var values = (Dictionary<string, object>)Assert.IsType<GeneratedToken>(result).Generated;
            Assert.Equal(3, values.Count);
            Assert.Equal(1L, values["a"]);
            Assert.Equal("two", values["b"]);
            Assert.Equal(-3L, values["c"]);
        }

        [Fact]
        public void CaseInsensitiveParserAcceptsKeywordsInAnyCase()
        {
            var generator = new AssignmentGenerator();
            SyntaxParser parser = Generate(AssignmentGrammar, generator, false);

            Token tree = parser.Parse("LET Total = 5 ;", ";");
            parser.GenerateCode(Assert.IsType<ProductionToken>(tree));

            // With case sensitivity off, LET matches "let" and the symbol is stored as lowercase
            // "total".
            Assert.Equal(5L, generator.Values["total"]);
        }

        [Fact]
        public void GrammarWithoutClosingSemicolonIsRejected()
        {
            SyntaxParser parser;
            ErrorToken errors;

            // The overload without caseSensitive; a grammar whose rule lacks the closing ";"
            // yields false, a null parser and a non-empty error list.
            bool generated = SyntaxParser.GenerateParser("Program = Assignments", new AssignmentGenerator(), out parser, out errors);

            Assert.False(generated);
            Assert.Null(parser);
            Assert.NotEmpty(errors);
        }

        [Fact]
        public void SyntaxErrorInTextComesBackAsErrorToken()
        {
            SyntaxParser parser = Generate(AssignmentGrammar, new AssignmentGenerator());
            var reported = new List<string>();
            parser.SyntaxError += (sender, args) => reported.Add(args.ErrorMessage);

            Token result = parser.Parse("a = 1 ; b = ; c = 3 ;", ";");

            // One mistake gives one error: the parser restarts after the ';' and takes "c = 3 ;".
            ErrorToken error = Assert.Single(Assert.IsType<ErrorToken>(result));
            Assert.StartsWith("Token unexpected in this context: Symbol: ;", error.Value);
            // Offset 12 is the second ";" in "a = 1 ; b = ; c = 3 ;", counting from 0: the token
            // that arrives where a value should be.
            Assert.Equal(12, error.Section.Start);
            // The SyntaxError event fires exactly once for the one mistake.
            Assert.Single(reported);
        }

        [Fact]
        public void EmptyTextComesBackAsEndOfTextError()
        {
            SyntaxParser parser = Generate(AssignmentGrammar, new AssignmentGenerator());

            ErrorToken error = Assert.Single(Assert.IsType<ErrorToken>(parser.Parse("", ";")));
            Assert.Equal("Missing token(s) at end of source text.", error.Value);
        }

        [Fact]
        public void TextWithUnknownCharacterComesBackAsScannerError()
        {
            SyntaxParser parser = Generate(AssignmentGrammar, new AssignmentGenerator());

            Token result = parser.Parse("a = 1 ; b = # ;", ";");

            ErrorToken error = Assert.Single(Assert.IsType<ErrorToken>(result));
            // "#" matches no symbol pattern, so the scanner rejects it before parsing.
            Assert.Equal("Invalid token in source: #", error.Value);
        }
    }
}
