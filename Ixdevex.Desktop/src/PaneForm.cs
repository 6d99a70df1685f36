using System.Windows.Forms;

namespace Ixdevex.Desktop
{
  /// <summary>
  /// Describes a pane, possibly with a heading showing the pane's name, and its subpanes.
  /// </summary>
  public partial class PaneForm : UI.Desktop.PContainer
  {
    /// <summary>
    /// Create a new instance of this class.
    /// </summary>
    public PaneForm()
    {
      InitializeComponent();
    }
  }
}
