// ReSharper disable CheckNamespace
namespace Ixdevex.Language
// ReSharper restore CheckNamespace
{
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// The interface to a syntax production created by the language
    /// </summary>
    public interface IProduction : IEnumerable<Element>
    {
        /// <summary>
        /// Gets the number of elements in this production's right-hand side
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets the production's left-hand side
        /// </summary>
        Element Lhs { get; }

        /// <summary>
        /// Gets the name of the production
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the production's ordinal index
        /// </summary>
        /// <remarks>
        /// Indexed from one, starting with the first production.
        /// </remarks>
        int RuleIndex { get; }

        /// <summary>
        /// Gets the production element at the specified index
        /// </summary>
        /// <param name="index">The index of the element</param>
        Element this[int index] { get; }

        /// <summary>
        /// Gets the parser tying the productions into a language description
        /// </summary>
        SyntaxParser Parser { get; }

        /// <summary>
        /// Gets a list of elements starting at the specified index position.
        /// </summary>
        IEnumerable<Element> ElementsFrom(int index);
    }
}
