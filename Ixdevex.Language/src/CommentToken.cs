using System;
using Ixdevex.Util;

namespace Ixdevex.Language
{
    /// <summary>
    /// Represents an in-source comment in a declaration or code block.
    /// </summary>
    public class CommentToken: Token
    {
        private string comment;

        private CommentToken(Section section, string comment)
            : base(section)
        {
            this.comment = comment;
        }
        private static string pattern = @"//[^\n\r]*[\n\r]";
        /// <summary>
        /// Sets a regular expression pattern to use to match comments in declarations and generated code.
        /// </summary>
        /// <param name="patternToSet">The regular expression pattern to match text in comments</param>
        public static void SetPattern(string patternToSet)
        {
            pattern = patternToSet;
        }
        /// <summary>Text content of the comment</summary>
        public string Value { get { return comment; } }
        public override string ToString()
        {
            return "Comment:   " + comment;
        }
        internal static CommentToken Parse(LexicalScanner parser)
        {
            var section = Token.MatchToken(parser, pattern);
            if (section.IsEmpty)
                return null;
            return new CommentToken(section, parser.SourceSection(section));
        }
        private static bool IsCommentStopper(char current, char previous)
        {
            return Environment.NewLine.IndexOf(current) >= 0;
        }
        internal override Element ToElement()
        {
            throw new InvalidOperationException();
        }
    }
}
