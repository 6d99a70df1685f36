/*
 * Hosts a grid whose columns bind to Format properties through a binding source.
 */
using System.Windows.Forms;

namespace Ixdevex.Desktop
{
    public partial class FormatGrid : Ixdevex.UI.Desktop.PContainer
    {
        public FormatGrid()
        {
            InitializeComponent();
        }
    }
}
