/*
 * Exposes text together with an IMultiValue and an integer ordinal.
 */
namespace Ixdevex
{
  public interface ISourcePair
  {
    IMultiValue multiValueOrdinal { get; }
    int intOrdinal { get; }
    string text { get; }
  }
}
