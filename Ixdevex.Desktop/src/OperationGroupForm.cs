/*
 * Panel of captioned text boxes and two grids, each bound by DataPropertyName.
 */
using Ixdevex.UI.Desktop;
using System.Windows.Forms;

namespace Ixdevex.Desktop
{
    public partial class OperationGroupForm : PContainer
    {
        public OperationGroupForm()
        {
            // Creates the child controls and places them in contentPanel.
            InitializeComponent();
        }
    }
}
