using System;
using System.Collections.Generic;

namespace Ixdevex
{
    public partial class ServicedPackage
    {
        #region Internal
        #endregion

        #region Public
        #endregion
    }
}
