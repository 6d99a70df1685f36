using System.Collections.Generic;

namespace Ixdevex
{
  /// <summary>
  /// Interface to item generation facility used by Package and OutputFile.
  /// Factory methods are in Package and OutputFile
  /// </summary>
  internal interface IItemGenerator
  {
    /// Generation pass3 - to create entities from .OPAL.
    void UpdatePass3(List<Package> packages);

    /// Generation pass4 - to create SQL from .OPAL.
    void UpdatePass4();

    /// Update an output source file from the file's item generator.
    void UpdateSourceFile(TargetLanguage lang);

    /// Create database, tables, procedures for item generation into a database.
    void UpdateDatabasePass1(Database database);

    /// Create database, tables, procedures for domain object persistence pass 2.
    void UpdateDatabasePass2(Database database);

    /// The persistent being defined by the generator - class, package or output file.
    Persistent DefinedObject { get; }
  }
}
