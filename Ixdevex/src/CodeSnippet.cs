using System;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class CodeSnippet
    {
        #region Internal
        #endregion

        #region Public
        #endregion
    }
}
