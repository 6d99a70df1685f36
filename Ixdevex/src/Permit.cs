using System;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Permit
    {
        #region Internal
        #endregion

        #region Public
        #endregion
    }
}
