using System.Collections.Generic;

namespace Ixdevex
{
  public interface IMetaReferable
  {
    MetaReference ToMetaReference();

    // Use to de-reference a definition code man.image etc, but not an .OPAL reference
    IMetaReferable DeReferenceSection(string name);

    //  Use in MetaMap building
    void BuildNames(List<string> names);
  }
}
