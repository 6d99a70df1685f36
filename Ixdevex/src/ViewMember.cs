using System;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class ViewMember
    {
        #region Internal
        #endregion

        #region Public
        #endregion
    }
}
