using Ixdevex;
using Ixdevex.UI.Desktop;

namespace Ixdevex.Desktop {
	/// <summary>
	/// Represents a Ixdevex DataClassForm.
	/// </summary>
	public partial class DataClassForm : PContainer {

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Initialize a new DataClassForm.
		/// </summary>
		public DataClassForm() {
			InitializeComponent();
		}
	}
}
