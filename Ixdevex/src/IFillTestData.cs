namespace Ixdevex
{
  /// <summary>
  /// Property and methods to fill in test string and number data.
  /// Normally intended for use by object factories.
  /// </summary>
  public interface IFillTestData
  {
    /// Can facility to fill in test data fields?
    /// Normally true, except for revision and domain packages
    bool CanFillTestData { get; }

    /// Can facility to fill in test association data?
    /// Normally true, except for revision and domain packages
    bool CanFillTestAssociations { get; }

    /// Create test data in domain object fields.
    /// <param name="index">Ordinal to be used in virtual pool when generating test data</param>
    void FillTestData(int index);

    /// <summary>Create test associations for domain object fields.</summary>
    /// <param name="index">Ordinal to be used in virtual pool when generating test data</param>
    void FillTestAssociations(int index);
  }
}
