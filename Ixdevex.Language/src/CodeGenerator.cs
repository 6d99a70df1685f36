// ReSharper disable CheckNamespace
namespace Ixdevex.Language
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Code generator invoked when a production is matched
    /// </summary>
    /// <param name="productionToken">The token of the matched production</param>
    /// <returns>The token generated for the production</returns>
    public delegate Token CodeGenerator(ProductionToken productionToken);
}
