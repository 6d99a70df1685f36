/*
 * Builds the layout editor panel from its designer setup, then makes it read-only unless running
 * as an add-in.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Ixdevex;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop {
	public partial class LayoutForm: PContainer {
		private System.ComponentModel.IContainer components = null;

		public LayoutForm() {
			InitializeComponent();
			if (!ExecutionContext.IsAddIn) SetReadOnly();
		}
	}
}
