using System;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class Database
    {
        #region Internal
        #endregion

        #region Public
        #endregion
    }
}
