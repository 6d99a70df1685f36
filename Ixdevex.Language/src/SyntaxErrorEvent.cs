// ReSharper disable CheckNamespace
namespace Ixdevex.Language
// ReSharper restore CheckNamespace
{
    using Ixdevex.Util;

    /// <summary>
    /// Event consumer for scanning or parsing syntax errors
    /// </summary>
    /// <param name="sender">The creator of the error</param>
    /// <param name="args">The details of the syntax error</param>
    public delegate void SyntaxErrorEventHandler(object sender, SyntaxErrorEventArgs args);
}
