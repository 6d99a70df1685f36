/*
 * Gives a class category an internal constructor and a place in name references. BuildNames
 * extends the parent's name path with this category's entry, and dereferencing any section below a
 * category throws.
 */
using System;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class ClassCategory
    {
        #region Internal

        internal ClassCategory(string name, FlagSet flagSet) : this()
        {
            this.name = name;
            this.flagSet = flagSet;
        }

        #endregion

        #region Public
        #endregion

        #region IMetaReferable Implementation

        public void BuildNames(List<string> names)
        {
            ((IMetaReferable)Parent).BuildNames(names);
            // Added after the parent's entries, so the list runs from the outermost container
            // inward; e.g. name "Core" adds "CCore".
            names.Add("C" + name);
        }

        public IMetaReferable DeReferenceSection(string nameSection)
        {
            // a category has no sections of its own
            throw new IxdevexDeReferenceException(null, "ClassCategory", name);
        }

        #endregion
    }
}
