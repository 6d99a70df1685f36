using Ixdevex.Language;

namespace Ixdevex
{
  /// <summary>
  /// Update to the filter by a language element defining a criterion for the view.
  /// </summary>
  internal interface IFilter
  {
    bool UpdateFromToken(ProductionToken token, ViewClass viewClass, bool negated, ErrorToken errors);
  }
}
