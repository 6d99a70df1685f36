/*
 * Property panel whose controls and layout all come from InitializeComponent.
 */
namespace Ixdevex.Desktop {
	public partial class PropertyForm : Ixdevex.UI.Desktop.PContainer {
		public PropertyForm() {
			InitializeComponent();
		}
	}
}
