using System;
using System.Windows.Forms;
using System.ComponentModel;

using Ixdevex;

namespace Ixdevex.UI.Desktop {
    /// <summary>
    /// A control that can be used to show, edit or enter values of members with an
    /// object type.  This class displays a single-line (edit-box) of the nominative 
    /// label of the value using data binding.  Two buttons are displayed within the edit
    /// box.  One, when clicked, will pop-up an dialog that is used to enter the nominative
    /// value, which nominates an object that the edit box value is bound to.  The dialog
    /// may be a dropdown list, a pop-up list, or any other type of picker.  The second
    /// button, when clicked, will attempt to open a new form that displays all of the
    /// non-system member values of the referenced object.
    /// </summary>
    public class PNominativeAccessLookupTextBox : PNominativeAndLookupTextBox {
        private PAttachedButton accessButton;
        private Layout displayLayout;
		private string displayLayoutName;
		private string paneName;

		/// <summary>
		/// Initializes a new instance of the PNominativeAccessLookupTextBox class.
		/// </summary>
		public PNominativeAccessLookupTextBox() {
			accessButton = new PAttachedButton(LookupButton);
			accessButton.ImageKey = "Show";
			accessButton.Click+=new EventHandler(accessButton_Click);
        }

		/// <summary>
		/// Gets or sets the layout that is to be used to display the selected object.
		/// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Layout DisplayLayout { get { return displayLayout; } set { displayLayout = value; } }

		/// <summary>
		/// Gets or sets the name of the layout that is to be used to display the 
		/// selected object.
		/// </summary>
		[Category("Behavior"), DefaultValue(null),
		Description("The name of the layout with which the bound object is displayed when the access button is clicked..")]
        public string DisplayLayoutName { get { return displayLayoutName; } set { displayLayoutName = value; } }

		/// <summary>
		/// Gets or sets the name of the pane that is to be used to display the 
		/// selected object.
		/// </summary>
		[Category("Behavior"), DefaultValue(null),
		Description("The name of the pane in which the bound object is displayed when the access button is clicked.")]
		public string PaneName { get { return paneName; } set { paneName = value; } }

		/// <summary>
		/// Applies the control style to this control, causing it to adjust its
		/// cosmetic properties so that they conform to the style.  Note that
		/// the font and the colours will not be set unless the UseAppliedStyle
		/// property is true.
		/// </summary>
		public override void ApplyLayoutStyle() {
            base.ApplyLayoutStyle();
            LayoutStyle style = LayoutStyle;
            if (style != null) {
                accessButton.FlatStyle = DesktopUserInterface.ToFlatStyle(style.ButtonFlatStyle);
            }
        }

		/// <summary>
		/// Gets the width (in pixels) required by any control
		/// attached to the right end of this control.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override int AttachedControlWidth { get { return base.AttachedControlWidth + accessButton.Width; } }

		private void accessButton_Click(object sender, EventArgs e) {
            Persistent boundPersistent = BoundPersistent;
            if (boundPersistent != null) {
                PWindow pWindow = FindForm() as PWindow;
                if (pWindow != null && pWindow.Modal) {
                    UI.Warn("{0} cannot be shown from a modal window", boundPersistent.TitleText);
                } else {
                    if (displayLayout == null && !string.IsNullOrEmpty(displayLayoutName))
                        displayLayout = boundPersistent.Class.Layouts[Ixdevex.Layout.NameKey, displayLayoutName];
                    Operation.Show.Execute(PWindow.FindHandler(this), boundPersistent, null, displayLayout, paneName);
                }
            }
        }
    }
}
