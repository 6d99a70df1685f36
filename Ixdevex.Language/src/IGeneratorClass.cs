// ReSharper disable CheckNamespace
namespace Ixdevex.Language
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Code generator class for a grammar specification
    /// </summary>
    public interface IGeneratorClass
    {
        /// <summary>
        /// Gets or sets the index of the current pass
        /// </summary>
        int CurrentPass { get; set; }

        /// <summary>
        /// Gets the total number of passes required by the code generator
        /// </summary>
        int NumberOfPasses { get; }
    }
}
