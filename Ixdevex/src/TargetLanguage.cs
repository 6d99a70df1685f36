using System;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class TargetLanguage
    {
        #region Internal

        // The suffix of the name of a snippet's variant for synchronised members.
        private const string SyncedSuffix = "Synced";

        #endregion

        #region Public

        /// <summary>
        /// The text of the language's code snippet of the given name.  Throws when the language
        /// has no such snippet.
        /// </summary>
        public string Snippet(string snippetName)
        {
            CodeSnippet snippet = CodeSnippets[snippetName];
            if (snippet == null)
                throw new IxdevexGenerationException("The target language {0} has no code snippet '{1}'", name, snippetName);
            return snippet.Text;
        }

        /// <summary>
        /// The text of a code snippet, for synchronised members its variant (the name followed by
        /// "Synced") when the language has one.
        /// </summary>
        public string Snippet(string snippetName, bool synced)
        {
            CodeSnippet variant = synced ? CodeSnippets[snippetName + SyncedSuffix] : null;
            return variant != null ? variant.Text : Snippet(snippetName);
        }

        /// <summary>
        /// An integer literal in hexadecimal (snippet "HexLiteral" with the hexadecimal digits).
        /// </summary>
        public string HexLiteral(int value)
        {
            return Utl.Format(Snippet("HexLiteral"), value.ToString("X"));
        }

        /// <summary>
        /// The literal of a boolean value (snippets "TrueLiteral" and "FalseLiteral").
        /// </summary>
        public string BoolLiteral(bool value)
        {
            return Snippet(value ? "TrueLiteral" : "FalseLiteral");
        }

        /// <summary>
        /// The literal of a null reference (snippet "NullLiteral").
        /// </summary>
        public string NullLiteral()
        {
            return Snippet("NullLiteral");
        }

        #endregion
    }
}
