// ReSharper disable CheckNamespace
namespace Ixdevex.Language
// ReSharper restore CheckNamespace
{
    using System;

    /// <summary>
    /// Exception class for grammars which produce parser tables with transition conflicts
    /// </summary>
    public class ParserConflictException : Exception
    {
        #region Private Fields
        /// <summary>
        /// A snapshot of the parser's dump taken when the exception is built, so later changes to
        /// the parser do not change it.
        /// </summary>
        private string parserDump;
        #endregion

        #region Internal Constructors
        /// <summary>
        /// Initializes the ParserConflictException class
        /// </summary>
        /// <param name="parser">The parser containing the conflict</param>
        /// <param name="initialState">The index of the state whose transition yields a conflict</param>
        /// <param name="element">The element causing the conflict</param>
        /// <param name="conflictItem1">The first of the two conflicting actions</param>
        /// <param name="conflictItem2">The second of the two conflicting actions</param>
        internal ParserConflictException(SyntaxParser parser, int initialState, Element element, int conflictItem1, int conflictItem2)
            : base(string.Format("Transition conflict.  State: {0}, Element: {1}, Conflict: {2}, {3}", initialState, element, ItemText(conflictItem1), ItemText(conflictItem2)))
        {
            this.parserDump = parser.DumpString("ParserConflictException-------------");
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets a string dump of the parser containing the conflict
        /// </summary>
        public string ParserDump
        {
            get { return this.parserDump; }
        }
        #endregion

        #region Private Methods
        private static string ItemText(int conflictItem)
        {
            // The sign of an action encodes its kind. Zero or positive means a shift to that
            // state; negative means a reduction by the rule numbered by its absolute value.
            // Example: 7 gives "Shift to 7" and -3 gives "Reduce rule 3".
            return conflictItem >= 0 ? "Shift to " + conflictItem : "Reduce rule " + (-conflictItem);
        }
        #endregion
    }
}
