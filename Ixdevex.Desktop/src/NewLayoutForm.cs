/*
 * Each time the display name passes validation, this derives the internal name from it and sets it
 * on both the name box and the bound layout.
 */
using System;
using System.Windows.Forms;
namespace Ixdevex.Desktop
{
    public partial class NewLayoutForm : Ixdevex.UI.Desktop.PContainer
    {
		// Event handlers
		private void txtFriendlyName_Validated(object sender, System.EventArgs e)
		{
			string pascalName = Utl.PascalCase(txtFriendlyName.Text);
			// txtName is read-only, so users change the name only through the display name;
			// DataSource must be a Layout or the cast throws.
			txtName.Text = pascalName;
			((Layout)DataSource).Name = pascalName;

		}

      }
}
