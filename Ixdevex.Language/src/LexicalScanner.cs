// ReSharper disable CheckNamespace
namespace Ixdevex.Language
// ReSharper restore CheckNamespace
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Ixdevex.Util;

    /// <summary>
    /// Splits source text into tokens by trying a fixed list of token parsers at the current
    /// position. Results are sorted into output, comment and error lists.
    /// </summary>
    internal class LexicalScanner
    {
        private string source;
        /// <summary>
        /// Index of the next character to scan. Token parsers read it through Position and the
        /// indexer.
        /// </summary>
        private int position;
        private List<Token> outputTokens;
        private List<ErrorToken> errorTokens;
        private List<CommentToken> commentTokens;
        /// <summary>
        /// The caller's set is stored by reference, not copied, so it stays shared with the caller.
        /// </summary>
        private IndexedSet<string> symbolTable;
        private bool caseSensitive;
        private string symbolPattern;

        internal LexicalScanner(string source, IndexedSet<string> symbolTable, bool caseSensitive, string symbolPattern)
        {
            this.source = source;
            this.symbolTable = symbolTable;
            this.caseSensitive = caseSensitive;
            this.symbolPattern = symbolPattern;
            this.position = 0;
            this.outputTokens = new List<Token>();
            this.errorTokens = new List<ErrorToken>();
            this.commentTokens = new List<CommentToken>();
        }

        internal List<Token> OutputTokens
        {
            get { return this.outputTokens; }
        }

        internal List<ErrorToken> ErrorTokens
        {
            get { return this.errorTokens; }
        }

        internal List<CommentToken> CommentTokens
        {
            get { return this.commentTokens; }
        }

        internal IndexedSet<string> SymbolTable
        {
            get { return this.symbolTable; }
        }

        public bool CaseSensitive
        {
            get { return this.caseSensitive; }
        }

        public string Source
        {
            get { return this.source; }
        }

        internal string SymbolPattern
        {
            get { return this.symbolPattern; }
        }

        internal int Position
        {
            get { return this.position; }
        }

        /// <summary>
        /// Index of the last character, or -1 when the source is empty.
        /// </summary>
        internal int LastPosition
        {
            get { return this.source.Length - 1; }
        }

        /// <summary>
        /// Reads straight from the source, so a position past LastPosition raises
        /// IndexOutOfRangeException.
        /// </summary>
        internal char this[int pos]
        {
            get { return this.source[pos]; }
        }

        internal string SourceSection(Section section)
        {
            return section.From(this.source);
        }

        internal void SkipWhitespace()
        {
            while (this.position < this.source.Length && char.IsWhiteSpace(this.source[this.position]))
            {
                this.position++;
            }
        }

        /// <summary>
        /// At each position the parsers are tried in order, and the first to return a token wins.
        /// Position then moves one past the token's section end, so a token covering 4 to 6 resumes
        /// scanning at 7. Returns true only when no error token has been recorded since
        /// construction.
        /// </summary>
        internal bool Scan()
        {
            this.SkipWhitespace();
            while (this.position < this.source.Length)
            {
                foreach (TokenParser parser in parsers)
                {
                    Token token = parser(this);
                    if (token != null)
                    {
                        this.position = token.Section.End + 1;
                        if (token is ErrorToken)
                        {
                            this.errorTokens.Add((ErrorToken)token);
                        }
                        else if (token is CommentToken)
                        {
                            this.commentTokens.Add((CommentToken)token);
                        }
                        else
                        {
                            this.outputTokens.Add(token);
                        }

                        break;
                    }
                }

                // Whitespace between tokens is skipped and never becomes a token.
                this.SkipWhitespace();
            }

            return this.errorTokens.Count == 0;
        }

        /// <summary>
        /// Lists errors, comments, output tokens and symbols in that order, each under its own
        /// heading line.
        /// </summary>
        internal string DumpString()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("Error tokens-------------");
            foreach (Token token in this.errorTokens)
            {
                builder.AppendLine(token.ToString());
            }

            builder.AppendLine("Comment tokens-----------");
            foreach (Token token in this.commentTokens)
            {
                builder.AppendLine(token.ToString());
            }

            builder.AppendLine("Output tokens------------");
            foreach (Token token in this.outputTokens)
            {
                builder.AppendLine(token.ToString());
            }

            builder.AppendLine("Symbols------------------");
            foreach (string symbol in this.symbolTable)
            {
                builder.AppendLine(symbol);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Order matters because the first parser to return a token claims the text. Comments are
        /// tried before anything else and floating values before integers, and ErrorToken is tried
        /// only after every other kind has declined.
        /// </summary>
        private static TokenParser[] parsers =
            new TokenParser[]
                {
                    CommentToken.Parse,
                    StringToken.Parse,
                    FloatingToken.Parse,
                    IntegerToken.Parse,
                    DateTimeToken.Parse,
                    SymbolToken.Parse,
                    ErrorToken.Parse
                };

        /// <summary>
        /// Scan treats a null result as "no token of this kind here" and tries the next parser.
        /// </summary>
        private delegate Token TokenParser(LexicalScanner parser);
    }
}
