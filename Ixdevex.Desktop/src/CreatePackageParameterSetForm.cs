/*
 * Binds the package-creation panel to a CreatePackageParameterSet held in DataSource. SetBindings
 * fills the framework list from the set's current framework. Load hooks the hosting form's
 * closing. On a positive result, the closing handler runs the set's Validate. If validation fails,
 * it cancels the close, warns the user and focuses the failing control. It then writes the chosen
 * framework back to the set. Leaving the display name field regenerates the read-only package
 * name.
 */
using System;
using System.Windows.Forms;
using Ixdevex;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop {
	public partial class CreatePackageParameterSetForm : PContainer {
		/// <summary>
		/// In add-in mode the solution folder picker starts at the development environment's
		/// projects location; otherwise StartFolder keeps the designer's value.
		/// </summary>
		public CreatePackageParameterSetForm() {
			InitializeComponent();
			if (ExecutionContext.IsAddIn) fpkSolutionFolder.StartFolder = ExecutionContext.DevelopmentEnvironment.ProjectsLocation;
		}

		public override void SetBindings(IPContainer parent) {
			base.SetBindings(parent);
			// set the display according to what framework is supported by this application
			var framework = ((CreatePackageParameterSet)DataSource).Framework;
			// Lists every framework up to the set's own. For example, "V3.5" offers "V2.0" and
			// "V3.5", while an unlisted value adds no items at all.
			switch(framework) {
				case "V2.0":
					cboFramework.Items.AddRange(new object[] { "V2.0"});
					break;
				case "V3.5":
					cboFramework.Items.AddRange(new object[] { "V2.0", "V3.5"});
					break;
				case "V4.0":
					cboFramework.Items.AddRange(new object[] { "V2.0", "V3.5", "V4.0"});
					break;
			}
			cboFramework.SelectedItem = framework;
		}

		private void CreatePackageParameterSetForm_Load(object sender, EventArgs e) {
			// The hosting form is reached through FindForm at Load, once this panel sits on it, so
			// the check runs as that form closes.
			this.FindForm().FormClosing += new FormClosingEventHandler(CreatePackageParameterSetForm_FormClosing);
		}

		void CreatePackageParameterSetForm_FormClosing(object sender, FormClosingEventArgs e) {
			DialogContainer dialog = sender as DialogContainer;
			// A non-positive result closes the dialog without any validation.
			if (dialog.ModalResult.IsNotPositive) return;
			var package = (CreatePackageParameterSet)DataSource;
			string reason;
			string propertyName;
			// Validate returns a message and the DataPropertyName of the value at fault; setting
			// e.Cancel keeps the dialog open so the user can correct it.
			if (!package.Validate(out reason, out propertyName)) {
				e.Cancel = true;
				UI.Warn(reason);
				FocusOn(propertyName);
			}

			package.Framework = (string) cboFramework.SelectedItem;
		}

		private void chkImportDefinitionFile_CheckedChanged(object sender, EventArgs e) {
			fpkDefinitionFile.Enabled = chkImportDefinitionFile.Checked;
		}

		/// <summary>
		/// Finds the first content control whose DataPropertyName matches and selects it; if none
		/// matches, focus stays where it is.
		/// </summary>
		private void FocusOn(string propertyName) {
			foreach(Control c in contentPanel.Controls) {
				var pc = c as IPControl;
				if (pc != null && pc.DataPropertyName == propertyName) {
					c.Select(); 
					break;
				}
			}
		}

		private void txtPackageDisplayName_Validated(object sender, EventArgs e) {
			// The package name is always the PascalCase form of the display name. It is also
			// stored straight into the data source, since the package name box is read-only.
			txtPackageName.Text = Utl.PascalCase(txtPackageDisplayName.Text);
			((CreatePackageParameterSet)DataSource).PackageName = txtPackageName.Text;
		}
	}
}
