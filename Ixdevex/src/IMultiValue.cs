/*
 * Exposes an ordinal, a combinable flag and an ISourcePair array.
 */
namespace Ixdevex
{
  public interface IMultiValue
  {
    int Ordinal { get; }
    bool IsCombinable { get; }
    ISourcePair[] SourcePairs { get; }
  }
}
