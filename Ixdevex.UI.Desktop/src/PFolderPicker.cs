using System;
using System.Windows.Forms;
using System.ComponentModel;

using Ixdevex;

namespace Ixdevex.UI.Desktop {
    /// <summary>
    /// A text box bound to a folder path.  A button attached to the box opens a folder browser; the
    /// chosen folder is put in the box and written back to the bound property.
    /// </summary>
    public class PFolderPicker : PTextBox {
        private PAttachedButton pickerButton;
        private string dialogText;
        private System.Environment.SpecialFolder rootFolder = System.Environment.SpecialFolder.Desktop;
        private string startFolder;

		/// <summary>
		/// Initializes a new instance of the PFolderPicker class.
		/// </summary>
        public PFolderPicker() {
            pickerButton = new PAttachedButton(this);
            pickerButton.ImageKey = "Ellipsis";
            pickerButton.Click += new EventHandler(pickerButton_Click);
        }

		/// <summary>
		/// Gets or sets the description shown above the folder tree of the dialogue.
		/// </summary>
        [DefaultValue(null), Category("Behavior"), Description("The description shown in the folder dialogue.")]
        public string DialogText { get { return dialogText; } set { dialogText = value; } }

		/// <summary>
		/// Gets or sets the root of the folder tree the dialogue shows.
		/// </summary>
        [DefaultValue(System.Environment.SpecialFolder.Desktop), Category("Behavior"), Description("The root of the folder tree shown by the folder dialogue.")]
        public System.Environment.SpecialFolder RootFolder { get { return rootFolder; } set { rootFolder = value; } }

		/// <summary>
		/// Gets or sets the folder selected when the dialogue opens and the box holds no path.
		/// </summary>
        [DefaultValue(null), Category("Behavior"), Description("The folder selected when the folder dialogue opens and no folder is chosen yet.")]
        public string StartFolder { get { return startFolder; } set { startFolder = value; } }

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
            using (FolderBrowserDialog dialogue = new FolderBrowserDialog()) {
                dialogue.Description = dialogText;
                dialogue.RootFolder = rootFolder;
                dialogue.SelectedPath = String.IsNullOrEmpty(Text) ? startFolder : Text;
                if (dialogue.ShowDialog() == DialogResult.OK) {
                    Text = dialogue.SelectedPath;
                    CopyToDataSource();
                }
            }
        }
    }
}
