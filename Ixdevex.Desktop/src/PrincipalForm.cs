/*
 * A PContainer holding an identification box, a Sessions button and two grids, all created by
 * InitializeComponent.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop
{
    public partial class PrincipalForm : PContainer
    {
        public PrincipalForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Dispose only disposes this when it is non-null; nothing shown assigns it.
        /// </summary>
        private IContainer components = null;
    }
}
