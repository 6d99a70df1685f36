/*
 * Holds the tokens matched for one Production and turns them into a generated result. Tokens are
 * appended with Add, which also widens this token's section. NormaliseTokenTree dissolves nested
 * productions that have no code generator. Generate works bottom-up, replacing each nested
 * production with its generated token before handing this token to the production's GenerateCode
 * delegate. Generator delegates read their inputs through the typed index accessors, and
 * DumpString and AppendString render the tree as indented text for inspection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace Ixdevex.Language
{
    // Represents an instance of the Production type. This token will contain any result of a
    // Production generation execution once generative parsing is completed.
    /// <summary>
    /// Provides a set of tokens, member Production and the delegate that knows how to build
    /// the syntax tree from that Production's token collection.
    /// </summary>
    public class ProductionToken: Token, IEnumerable<Token>
    {
        /// <summary>
        /// The rule this token was matched against; its GenerateCode delegate decides whether a
        /// nested token survives normalisation, and it produces the result of Generate.
        /// </summary>
        private Production production;
        /// <summary>
        /// Member tokens in the order Add appended them; NormaliseTokenTree replaces the whole list
        /// with a new one.
        /// </summary>
        private List<Token> tokens;

        /// <summary>
        /// Starts with an empty section, so this token's span comes only from the members added
        /// later.
        /// </summary>
        internal ProductionToken(Production production)
            : base(Ixdevex.Util.Section.Empty)
        {
            this.production = production;
            this.tokens = new List<Token>();
        }
        internal void Add(Token token)
        {
            tokens.Add(token);
            // Merges the member's section into this token's own, so the production covers the
            // source its members came from; Insert and the indexer setter do not update the
            // section.
            AddSection(token.Section);
        }
        public Production Production { get { return production; } }
        public Token this[int index]
        {
            get { return tokens[index]; }
            set { tokens[index] = value; }
        }
        public int Count { get { return tokens.Count; } }
        /// <summary>
        /// Typed accessors like this one cast the member at index and throw
        /// InvalidOperationException when it is another token type; an index outside the list
        /// throws from the list's own indexer.
        /// </summary>
        public SymbolToken SymbolToken(int index)
        {
            var result = tokens[index] as SymbolToken;
            if (result == null)
                throw new InvalidOperationException("Indexed token is not a SymbolToken");
            return result;
        }
        public string SymbolValue(int index)
        {
            return SymbolToken(index).Value;
        }
        public IntegerToken IntegerToken(int index)
        {
            var result = tokens[index] as IntegerToken;
            if (result == null)
                throw new InvalidOperationException("Indexed token is not a IntegerToken");
            return result;
        }
        public long IntegerValue(int index)
        {
            return IntegerToken(index).Value;
        }
        public StringToken StringToken(int index)
        {
            var result = tokens[index] as StringToken;
            if (result == null)
                throw new InvalidOperationException("Indexed token is not a StringToken");
            return result;
        }
        public string StringValue(int index)
        {
            return StringToken(index).Value;
        }
        public GeneratedToken GeneratedToken(int index)
        {
            var result = tokens[index] as GeneratedToken;
            if (result == null)
                throw new InvalidOperationException("Indexed token is not a GeneratedToken");
            return result;
        }
        /// <summary>
        /// Unlike the typed accessors, the name lookups return null for a member of another type
        /// instead of throwing, so a generator can test what a slot holds.
        /// </summary>
        public string GeneratedTokenName(int index)
        {
            return tokens[index] is GeneratedToken ? GeneratedToken(index).ProductionName : null;
        }
        public object GeneratedValue(int index)
        {
            return GeneratedToken(index).Generated;
        }
        public ProductionToken ProdToken(int index)
        {
            var result = tokens[index] as ProductionToken;
            if (result == null)
                throw new InvalidOperationException("Indexed token is not a ProductionToken");
            return result;
        }
        public string ProdTokenName(int index)
        {
            return tokens[index] is ProductionToken ? ProdToken(index).Production.Name : null;
        }
        public void Insert(int index, Token toInsert)
        {
            tokens.Insert(index, toInsert);
        }
        public void RemoveAt(int index)
        {
            tokens.RemoveAt(index);
        }
        /// <summary>
        /// Removes all symbols that are marked as fixed symbols such as an opening and closing brace or parenthesis.
        /// </summary>
        public void RemoveFixedSymbols()
        {
            // Walking from the end lets RemoveAt drop an entry without shifting the indices still
            // to be visited; for example, removing index 4 of 6 leaves indices 0 to 3 untouched.
            for (int i = tokens.Count - 1; i >= 0; --i)
            {
                var symbolToken = tokens[i] as SymbolToken;
                if (symbolToken != null && symbolToken.FixedSymbol)
                    tokens.RemoveAt(i);
            }
        }
        internal void NormaliseTokenTree()
        {
            // Nested productions that have no code generator are dissolved: their tokens are pulled
            // up a level in the hierarchy into this production's token list, while nested productions
            // with a code generator are kept as they are.
            var normalisedTokens = new List<Token>();
            for (int i = tokens.Count - 1; i >= 0; --i)
            {
                var prodToken = tokens[i] as ProductionToken;
                if (prodToken != null)
                {
                    // Normalising the child first means the tokens pulled up from it are already
                    // flattened, so dissolving reaches any depth of generator-less nesting.
                    prodToken.NormaliseTokenTree();
                    if (prodToken.production.GenerateCode == null)
                    {
                        foreach (var token in prodToken.tokens)
                            normalisedTokens.Add(token);
                    }
                    else
                        normalisedTokens.Add(prodToken);
                }
                else
                    normalisedTokens.Add(tokens[i]);
            }
            tokens = normalisedTokens;
        }
        internal Token Generate()
        {
            // Children are generated first, so a nested production's result replaces it before
            // this production's GenerateCode runs; a child that returns null stays in place as a
            // ProductionToken.
            for (int tokenIndex = 0; tokenIndex < tokens.Count; ++tokenIndex)
            {
                var prodToken = tokens[tokenIndex] as ProductionToken;
                if (prodToken != null)
                {
                    var generatedToken = prodToken.Generate();
                    if (generatedToken != null)
                        tokens[tokenIndex] = generatedToken;
                }
            }
            ErrorToken errors;
            // Any counted error, including an ErrorToken returned by a child's Generate above,
            // stops generation here, so GenerateCode never runs on a list holding such an error.
            if (ConsolidateErrors(out errors))
                return errors;
            return production.GenerateCode(this);
        }
        private bool ConsolidateErrors(out ErrorToken errors)
        {
            errors = null;
            foreach (var member in tokens)
            {
                var token = member as ErrorToken;
                // A leaf error counts as 1 while a collection counts its members, so an empty
                // collection is skipped; for example, a leaf plus a three-error collection
                // consolidate into one ErrorToken holding 4 errors.
                if (token != null && token.Count > 0)
                {
                    if (errors == null)
                        errors = new ErrorToken();
                    errors.AddFrom(token);
                }
            }
            return errors != null;
        }
        /// <summary>
        /// A production maps to no single grammar element, so this always throws
        /// InvalidOperationException.
        /// </summary>
        internal override Element ToElement()
        {
            throw new InvalidOperationException();
        }
        public string DumpString(string header)
        {
            var builder = new StringBuilder();
            builder.AppendLine(header);
            AppendString(builder, 1);
            return builder.ToString();
        }
        public void AppendString(StringBuilder builder, int level)
        {
            // Indentation is three spaces per level: DumpString starts at level 1, so the
            // production line gets 3 spaces, its plain members get 6, and a nested production's
            // line also gets 6.
            var indent = new string(' ', level * 3);
            var moreIndent = new string(' ', (level + 1) * 3);
            builder.Append(indent);
            builder.Append("Production: ");
            if (production != null)
                builder.AppendLine(production.Name);
            else
                builder.AppendLine("<null>");
            foreach (var token in tokens)
            {
                // Nested productions recurse one level deeper instead of printing their ToString,
                // so the whole tree is written out.
                if (token is ProductionToken)
                    ((ProductionToken)token).AppendString(builder, level + 1);
                else
                {
                    builder.Append(moreIndent);
                    builder.AppendLine(token.ToString());
                }
            }
        }
        public override string ToString()
        {
            return "Production: " + production.RuleIndex + " " + production.Name;
        }
        public IEnumerator<Token> GetEnumerator()
        {
            return tokens.GetEnumerator();
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return tokens.GetEnumerator();
        }
    }
}
