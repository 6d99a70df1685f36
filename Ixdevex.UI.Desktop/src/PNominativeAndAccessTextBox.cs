/*
 * Extends PTextBox with an attached Show button that opens the bound Persistent through
 * Operation.Show, in the pane named by PaneName. The layout is taken from DisplayLayout if it is
 * set. Otherwise it is looked up by DisplayLayoutName in the bound object's class on the first
 * click, then kept in DisplayLayout.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
    public class PNominativeAndAccessTextBox : PTextBox
    {


        private PAttachedButton accessButton;
        /// <summary>
        /// Once resolved by name it is cached, so a later DisplayLayoutName change has no effect
        /// until DisplayLayout is set back to null.
        /// </summary>
        private Layout displayLayout;
        private string displayLayoutName;
        private string paneName;

        public PNominativeAndAccessTextBox()
        {
            accessButton = new PAttachedButton(this);
            accessButton.ImageKey = "Show";
            accessButton.Click += new EventHandler(accessButton_Click);
        }

        #region public properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Layout DisplayLayout
        {
            get { return displayLayout; }
            set { displayLayout = value; }
        }

        [Category("Behavior"), Description("The name of the layout with which the bound object is displayed when the access button is clicked..")]
        [DefaultValue((string)null)]
        public string DisplayLayoutName
        {
            get { return displayLayoutName; }
            set { displayLayoutName = value; }
        }

        [Category("Behavior"), Description("The name of the pane in which the bound object is displayed when the access button is clicked.")]
        [DefaultValue((string)null)]
        public string PaneName
        {
            get { return paneName; }
            set { paneName = value; }
        }
        #endregion

        #region circus
        /// <summary>
        /// Base styling runs first; the access button then takes the style's flat style, which is
        /// skipped when no style is found.
        /// </summary>
        public override void ApplyLayoutStyle()
        {
            base.ApplyLayoutStyle();
            LayoutStyle layoutStyle = LayoutStyle;
            if (layoutStyle == null)
                return;

            accessButton.FlatStyle = DesktopUserInterface.ToFlatStyle(layoutStyle.ButtonFlatStyle);
        }

        #region IPControl Members

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public override int AttachedControlWidth
        {
            // Overrides the base value with the access button's width.
            get { return accessButton.Width; }
        }

        #endregion
        #endregion

        #region event handling
        /// <summary>
        /// Does nothing when no Persistent is bound.
        /// </summary>
        private void accessButton_Click(object sender, EventArgs e)
        {
            Persistent bound = BoundPersistent;
            if (bound != null)
            {
                PWindow parentForm = this.FindForm() as PWindow;

                // Showing is refused with a warning from a modal PWindow; a form that is not a
                // PWindow does not block it.
                if (parentForm != null && parentForm.Modal)
                    UI.Warn("{0} cannot be shown from a modal window", bound.TitleText);
                else
                {
                    if (displayLayout == null && !string.IsNullOrEmpty(displayLayoutName))
                        displayLayout = bound.Class.Layouts[Ixdevex.Layout.NameKey, DisplayLayoutName];
                    // With no layout set or named, null is passed as the layout.
                    Operation.Show.Execute(PWindow.FindHandler(this), bound, null, displayLayout, paneName);
                }
            }
        }

        #endregion

    }

}
