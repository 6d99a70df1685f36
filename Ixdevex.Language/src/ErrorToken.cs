using System;
using System.Collections.Generic;
using System.Collections;

namespace Ixdevex.Language
{
    /// <summary>
    /// Indicates that a parser or module method detected an issue in syntax while attempting to build a structure.
    /// </summary>
    public class ErrorToken: Token, IEnumerable<ErrorToken>
    {
        private string errorMessage;
        private List<ErrorToken> errors;
        public ErrorToken(Ixdevex.Util.Section section, string errorMessage)
            : base(section)
        {
            this.errorMessage = errorMessage;
            this.errors = null;
        }
        public ErrorToken()
            : base(Ixdevex.Util.Section.Empty)
        {
            this.errorMessage = null;
            this.errors = new List<ErrorToken>();
        }
        internal ErrorToken(List<ErrorToken> errorTokens)
            : this()
        {
            foreach (var error in errorTokens)
                errors.Add(error);
        }
        /// <summary>
        /// Gets the description of the error where there is direct messagery associated
        /// with the error token. Otherwise the string "<nnn> Errors" will be returned with nnn
        /// indicating the number of errors in the errors collection.
        /// </summary>
        public string Value
        {
            get { return errorMessage != null ? errorMessage : errors.Count.ToString() + " Errors"; }
        }
        /// <summary>
        /// Adds an error token to the errors collection of this error token.
        /// </summary>
        /// <param name="section">The reference source section for the error (if available)</param>
        /// <param name="errorMessage">The message to display in respect of the given error</param>
        public void Add(Ixdevex.Util.Section section, string errorMessage)
        {
            if (errors == null)
                throw new InvalidOperationException("Error token does not contain error collection");
            errors.Add(new ErrorToken(section, errorMessage));
        }
        public void Add(Ixdevex.Util.Section section, string errorMessage, params object[] parameters)
        {
            errorMessage = String.Format(errorMessage, parameters);
            if (errors == null)
                throw new InvalidOperationException("Error token does not contain error collection");
            errors.Add(new ErrorToken(section, errorMessage));
        }
        /// <summary>
        /// Copies the error data from a given error token, making it available via the enumerator
        /// and count in this collection.
        /// </summary>
        /// <param name="token">The error token to copy the error data from</param>
        public void AddFrom(ErrorToken token)
        {
            if (errors == null)
                throw new InvalidOperationException("Error token does not contain error collection");
            if (token.errors == null)
                Add(token.Section, token.errorMessage);
            else
                foreach (var error in token.errors)
                    AddFrom(error);
        }
        public int Count { get { return errors != null ? errors.Count : 1; } }
        internal static ErrorToken Parse(LexicalScanner parser)
        {
            var section = Token.MatchToken(parser, @"\S+");
            var symbol = section.IsEmpty ? "?" : parser.SourceSection(section);
            return new ErrorToken(section, "Invalid token in source: " + symbol);
        }
        public IEnumerator<ErrorToken> GetEnumerator()
        {
            if (errorMessage != null)
                yield return this;
            else
                foreach (var error in errors)
                    yield return error;
        }
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        public override string ToString()
        {
            return "Error: " + Value;
        }
        internal override Element ToElement()
        {
            throw new InvalidOperationException();
        }
    }
}
