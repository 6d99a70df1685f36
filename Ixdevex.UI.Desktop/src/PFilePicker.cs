using System;
using System.Windows.Forms;
using System.ComponentModel;

using Ixdevex;

namespace Ixdevex.UI.Desktop {
    /// <summary>
    /// A text box bound to a file path.  A button attached to the box opens a file dialogue; the
    /// chosen path is put in the box and written back to the bound property.
    /// </summary>
    public class PFilePicker : PTextBox {
        private PAttachedButton pickerButton;
        private string dialogFilter;
        private int dialogFilterIndex = 1;
        private string dialogInitialDirectory;
        private string dialogTitle;

		/// <summary>
		/// Initializes a new instance of the PFilePicker class.
		/// </summary>
        public PFilePicker() {
            pickerButton = new PAttachedButton(this);
            pickerButton.ImageKey = "Ellipsis";
            pickerButton.Click += new EventHandler(pickerButton_Click);
        }

		/// <summary>
		/// Gets or sets the filter string of the file dialogue, e.g. "Text files (*.txt)|*.txt".
		/// </summary>
        [DefaultValue(null), Category("Behavior"), Description("The filter string of the file dialogue.")]
        public string DialogFilter { get { return dialogFilter; } set { dialogFilter = value; } }

		/// <summary>
		/// Gets or sets the (one-based) index of the filter selected when the dialogue opens.
		/// </summary>
        [DefaultValue(1), Category("Behavior"), Description("The one-based index of the filter selected when the file dialogue opens.")]
        public int DialogFilterIndex { get { return dialogFilterIndex; } set { dialogFilterIndex = value; } }

		/// <summary>
		/// Gets or sets the folder the dialogue opens in when the box holds no path.
		/// </summary>
        [DefaultValue(null), Category("Behavior"), Description("The folder the file dialogue opens in when no file is chosen yet.")]
        public string DialogInitialDirectory { get { return dialogInitialDirectory; } set { dialogInitialDirectory = value; } }

		/// <summary>
		/// Gets or sets the title of the file dialogue.
		/// </summary>
        [DefaultValue(null), Category("Behavior"), Description("The title of the file dialogue.")]
        public string DialogTitle { get { return dialogTitle; } set { dialogTitle = value; } }

		/// <summary>
		/// Applies the control style to this control and its button.
		/// </summary>
		public override void ApplyLayoutStyle() {
            base.ApplyLayoutStyle();
            LayoutStyle style = LayoutStyle;
            if (style != null) {
                pickerButton.FlatStyle = DesktopUserInterface.ToFlatStyle(style.ButtonFlatStyle);
            }
        }

		/// <summary>
		/// Gets the width (in pixels) required by the button attached to the right end of this control.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int AttachedControlWidth { get { return pickerButton.Width; } }

        protected override void OnEnabledChanged(EventArgs e) {
            base.OnEnabledChanged(e);
            pickerButton.Enabled = Enabled;
        }

        private void pickerButton_Click(object sender, EventArgs e) {
            if (ReadOnly) return;
            using (OpenFileDialog dialogue = new OpenFileDialog()) {
                dialogue.Title = dialogTitle;
                dialogue.Filter = String.IsNullOrEmpty(dialogFilter) ? "All files (*.*)|*.*" : dialogFilter;
                dialogue.FilterIndex = dialogFilterIndex;
                dialogue.CheckFileExists = true;
                if (!String.IsNullOrEmpty(Text)) dialogue.FileName = Text;
                else if (!String.IsNullOrEmpty(dialogInitialDirectory)) dialogue.InitialDirectory = dialogInitialDirectory;
                if (dialogue.ShowDialog() == DialogResult.OK) {
                    Text = dialogue.FileName;
                    CopyToDataSource();
                }
            }
        }
    }
}
