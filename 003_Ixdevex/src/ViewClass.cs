using System;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class ViewClass
    {
        #region Internal

        /// <summary>
        /// Numbers the aliases of the link table in the view's joins.
        /// </summary>
        private int linkAliasCount;

        internal ViewClass(string name) : this()
        {
            SetNames(name);
        }

        /// <summary>
        /// A new alias for the link table, one for each join through it in the view.
        /// </summary>
        internal string LinkAlias()
        {
            return "link" + (++linkAliasCount);
        }

        /// <summary>
        /// The parameters of the generated selection method, the values passed to the view's
        /// query and their comments. The model keeps no filter parameters of a view class, so
        /// all are empty.
        /// </summary>
        internal string SelectMethodParameters(TargetLanguage lang)
        {
            return string.Empty;
        }

        internal string GetSelectedParameters(TargetLanguage lang)
        {
            return string.Empty;
        }

        internal string SelectParameterComments(TargetLanguage lang)
        {
            return string.Empty;
        }

        #endregion

        #region Public
        #endregion
    }
}
