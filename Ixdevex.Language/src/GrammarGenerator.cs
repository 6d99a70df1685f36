// ReSharper disable CheckNamespace
namespace Ixdevex.Language
// ReSharper restore CheckNamespace
{
    using System;
    using Ixdevex.Util;

    /// <summary>
    /// Builds a new SyntaxParser from grammar text. CreateProductions defines the notation, and the
    /// public methods below turn each matched part into elements and productions of
    /// generatedParser.
    /// </summary>
    internal class GrammarGenerator : IGeneratorClass
    {
        #region Private Constants
        private const int numberOfPasses = 1;
        #endregion

        #region Private Fields
        private SyntaxParser grammarParser;
        /// <summary>
        /// The parser being assembled. Terminal, AProduction and ProductionRule add to it, and
        /// Syntax hands it back wrapped in a token.
        /// </summary>
        private SyntaxParser generatedParser;

        private int currentPass;

        /// <summary>
        /// When false, string terminals are lowered before they are created.
        /// </summary>
        private bool caseSensitive;
        #endregion

        #region Internal Constructors
        /// <summary>
        /// Initializes the grammar code generator
        /// </summary>
        /// <param name="grammarParser">The parser tables corresponding to the grammar</param>
        /// <param name="caseSensitive">Whether to match literals in a case-sensitive manner</param>
        internal GrammarGenerator(SyntaxParser grammarParser, bool caseSensitive)
        {
            this.grammarParser = grammarParser;
            this.caseSensitive = caseSensitive;
            this.generatedParser = new SyntaxParser();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the index of the current pass
        /// </summary>
        public int CurrentPass
        {
            get { return this.currentPass; }
            set { this.currentPass = value; }
        }

        /// <summary>
        /// Gets the total number of passes required by the code generator
        /// </summary>
        public int NumberOfPasses
        {
            get { return numberOfPasses; }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Defines the grammar notation in the given parser and returns the start production. A
        /// grammar is one or more rules. A rule is a non-terminal name, "=", one or more elements
        /// and ";". An element is a token keyword, a quoted string, a non-terminal name, [ option
        /// ], ( choice | choice ) or { repeat }. Example: Expr = Term { "+" Term } ;
        /// </summary>
        internal Production CreateProductions(SyntaxParser parser)
        {
            Production syntaxProduction = parser.CreateProduction("Start");
            Production start = parser.CreateProduction("Syntax");
            Production rule = parser.CreateProduction("ProductionRule");
            Production elements = parser.CreateProduction("Elements");
            Production element = parser.CreateProduction("AnElement");
            Production token = parser.CreateProduction("AToken");
            Production terminal = parser.CreateProduction("Terminal");
            Production production = parser.CreateProduction("AProduction");
            // The names Option, Choice and Repeat must stay as they are, because ElementFor picks
            // its handling by these production names.
            Production option = parser.CreateProduction("Option");
            Production choice = parser.CreateProduction("Choice");
            Production repeat = parser.CreateProduction("Repeat");
            syntaxProduction.Add(start);
            start.Add(rule, start.Repeat(rule));
            rule.Add(production, "=", elements, ";");
            elements.Add(element, elements.Repeat(element));
            element.Add(element.Choice(token, terminal, production, option, choice, repeat));
            token.Add(token.Choice("<symbol>", "<string>", "<integer>", "<floating>", "<datetime>"));
            terminal.Add(Element.StringTerminal);
            production.Add(Element.SymbolTerminal);
            option.Add("[", elements, "]");
            choice.Add("(", elements, choice.Repeat("|", elements), ")");
            repeat.Add("{", elements, "}");
            return syntaxProduction;
        }
        #endregion

        #region Private Methods
        #region Code generation methods

        #region Syntax node generators
        /// <summary>
        /// Generate the syntax GeneratedToken for the list of syntax productions
        /// </summary>
        /// <param name="productionToken">The ProductionToken for the entire grammar</param>
        /// <returns>A token containing a SyntaxParser tied to the grammar</returns>
        public Token Syntax(ProductionToken productionToken)
        {
            // Wraps generatedParser, with the rules that ProductionRule has added to it, as the
            // result for the whole grammar.
            return new GeneratedToken(productionToken, this.generatedParser);
        }

        /// <summary>
        /// Generate the syntax GeneratedToken for a syntax production
        /// </summary>
        /// <param name="productionToken">The ProductionToken for the grammar production</param>
        /// <returns>A null-valued token</returns>
        public Token ProductionRule(ProductionToken productionToken)
        {
            // Child 0 is the rule's name, already turned by AProduction into a token whose Element
            // holds the non-terminal index. Child 1 is "=" and child 2 is the element list.
            GeneratedToken element = productionToken.GeneratedToken(0);
            int ntIndex = ((Element)element.Generated).NonTerminalIndex;
            // The name is looked up from the index, so the production joins the non-terminal
            // AProduction registered, even when the name first appeared on the right-hand side of
            // an earlier rule.
            string ntName = this.generatedParser.NonTerminals[ntIndex];
            Production production = this.generatedParser.CreateProduction(ntName);
            foreach (Token prodToken in productionToken.ProdToken(2))
            {
                production.Add(this.ElementFor(production, prodToken));
            }

            // Null is returned because the rule's effect is the production added to
            // generatedParser.
            return null;
        }

        /// <summary>
        /// Converts one token of a rule body into an element of the production being built. An
        /// already generated token carries its Element. Option, Choice and Repeat nodes, stripped
        /// of their brackets, are converted child by child and become sub-rules of that production,
        /// so nesting recurses. Anything else raises InvalidOperationException.
        /// </summary>
        private Element ElementFor(Production production, Token token)
        {
            if (token is GeneratedToken)
            {
                return (Element)((GeneratedToken)token).Generated;
            }

            if (token is ProductionToken)
            {
                ProductionToken syntaxNode = (ProductionToken)token;
                switch (syntaxNode.Production.Name)
                {
                    case "Option":
                        // Child 0 of a stripped option is its element list.
                        ProductionToken child = syntaxNode.ProdToken(0);
                        Element[] optionElements = new Element[child.Count];
                        int j = 0;
                        foreach (Token t in child)
                        {
                            optionElements[j++] = this.ElementFor(production, t);
                        }

                        return production.Option(optionElements);
                    case "Choice":
                        ProductionToken choiceParent = syntaxNode;
                        // Each alternative becomes its own Element array stored as one object, so
                        // Production.Choice, through Add, flattens it into a single multi-element
                        // alternative rather than splitting it apart. Example: ( a b | c ) yields
                        // the alternatives a b and c. Every child must be a ProductionToken, since
                        // the loop casts each one.
                        var choiceElements = new object[choiceParent.Count];
                        int i = 0;
                        foreach (ProductionToken choiceChild in choiceParent)
                        {
                            choiceElements[i] = new Element[choiceChild.Count];
                            int k = 0;
                            foreach (Token t in choiceChild)
                            {
                                ((Element[])choiceElements[i])[k++] = this.ElementFor(production, t);
                            }

                            i++;
                        }

                        return production.Choice(choiceElements);
                    case "Repeat":
                        ProductionToken repeatChild = syntaxNode.ProdToken(0);
                        Element[] repeatElements = new Element[repeatChild.Count];
                        int l = 0;
                        foreach (Token t in repeatChild)
                        {
                            repeatElements[l++] = this.ElementFor(production, t);
                        }

                        return production.Repeat(repeatElements);
                }
            }

            throw new InvalidOperationException();
        }

        /// <summary>
        /// Generate the syntax GeneratedToken for a list of elements
        /// </summary>
        /// <param name="productionToken">The ProductionToken for the element list</param>
        /// <returns>A null value</returns>
        public Token Elements(ProductionToken productionToken)
        {
            // The element list yields no value of its own; the methods that consume it walk its
            // child tokens.
            return null;
        }
        #endregion

        #region Element generators
        /// <summary>
        /// Generate the syntax GeneratedToken for a language token
        /// </summary>
        /// <param name="productionToken">The ProductionToken for the token match</param>
        /// <returns>An Element corresponding to the special token</returns>
        public Token AToken(ProductionToken productionToken)
        {
            // The keyword text, such as "<integer>", selects one of the five built-in terminal
            // kinds. Any other text raises InvalidOperationException.
            string tokenValue = productionToken.SymbolValue(0);
            Element element = null;
            switch (tokenValue)
            {
                case "<symbol>":
                    element = Element.SymbolTerminal;
                    break;
                case "<string>":
                    element = Element.StringTerminal;
                    break;
                case "<integer>":
                    element = Element.IntegerTerminal;
                    break;
                case "<floating>":
                    element = Element.FloatingTerminal;
                    break;
                case "<datetime>":
                    element = Element.DateTimeTerminal;
                    break;
                default:
                    throw new InvalidOperationException();
            }

            return new GeneratedToken(productionToken, element);
        }

        /// <summary>
        /// Generate the syntax GeneratedToken for a string terminal
        /// </summary>
        /// <param name="productionToken">The ProductionToken for the string terminal</param>
        /// <returns>An Element corresponding to the string terminal</returns>
        public Token Terminal(ProductionToken productionToken)
        {
            // Example: with caseSensitive false, the literal "BEGIN" becomes "begin" before the
            // terminal is created in generatedParser. ToLower uses the current culture.
            string value = productionToken.StringValue(0);
            if (!this.caseSensitive)
            {
                value = value.ToLower();
            }

            Element element = new Element(value, this.generatedParser);
            return new GeneratedToken(productionToken, element);
        }

        /// <summary>
        /// Generate the syntax GeneratedToken for a non-terminal match
        /// </summary>
        /// <param name="productionToken">The ProductionToken for the non-terminal match</param>
        /// <returns>An Element corresponding to the non-terminal</returns>
        public Token AProduction(ProductionToken productionToken)
        {
            string production = productionToken.SymbolValue(0);
            // AddIfAbsent returns the existing index for a name already seen, so every mention of
            // a non-terminal, before or after its rule, shares one index.
            int ntIndex = this.generatedParser.NonTerminals.AddIfAbsent(production);
            Element element = new Element(ntIndex, false);
            return new GeneratedToken(productionToken, element);
        }

        /// <summary>
        /// Generate the syntax GeneratedToken for an option
        /// </summary>
        /// <param name="productionToken">The ProductionToken for the option</param>
        /// <returns>A null value</returns>
        public Token Option(ProductionToken productionToken)
        {
            // Option, Choice and Repeat only strip their bracket and bar symbols and return null.
            // ElementFor later reads the remaining children by production name.
            this.RemovePunctuators(productionToken);
            return null;
        }

        /// <summary>
        /// Generate the syntax GeneratedToken for an choice
        /// </summary>
        /// <param name="productionToken">The ProductionToken for the choice</param>
        /// <returns>A null value</returns>
        public Token Choice(ProductionToken productionToken)
        {
            this.RemovePunctuators(productionToken);
            return null;
        }

        /// <summary>
        /// Generate the syntax GeneratedToken for an repeat
        /// </summary>
        /// <param name="productionToken">The ProductionToken for the repeat</param>
        /// <returns>A null value</returns>
        public Token Repeat(ProductionToken productionToken)
        {
            this.RemovePunctuators(productionToken);
            return null;
        }
        #endregion

        /// <summary>
        /// Walks from the end so that RemoveAt does not shift positions still to be visited. A
        /// symbol child is removed when its text occurs in the string of brackets and bar, such as
        /// "[" or "|"; all other children stay.
        /// </summary>
        private void RemovePunctuators(ProductionToken productionToken)
        {
            for (int i = productionToken.Count - 1; i >= 0; i--)
            {
                SymbolToken symbolChild = productionToken[i] as SymbolToken;
                if (symbolChild != null && "{}[](|)".IndexOf(symbolChild.Value) >= 0)
                {
                    productionToken.RemoveAt(i);
                }
            }
        }
        #endregion
        #endregion
    }
}
