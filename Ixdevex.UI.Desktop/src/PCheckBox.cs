using System;
using System.Windows.Forms;
using System.ComponentModel;
using Ixdevex;

namespace Ixdevex.UI.Desktop {
    /// <summary>
    /// A CheckBox that can act as a standard IPControl: its Checked state is bound to a boolean
    /// property of the containing IPContainer's DataSource, and a change is written back at once.
    /// </summary>
    public class PCheckBox : System.Windows.Forms.CheckBox, IPControl, IStyled {
        private string dataPropertyName;
        private ShouldResize shouldResize = ShouldResize.Neither;
        private bool readOnly;

        /// <summary>
        /// Default constructor - should be used within VS2005 designer.
        /// </summary>
        public PCheckBox() {}

        /// <summary>
        /// Indicates how this control should resize when its parent container size changes.
        /// </summary>
        [DefaultValue(ShouldResize.Neither)]
        [Category("Layout")]
        [Description("Indicates how this control should resize when its parent container size changes.")]
        public ShouldResize ShouldResize {
            get { return shouldResize; }
            set { shouldResize = value; }
        }

        /// <summary>
        /// The name of the public property of the containing PersistentControl's DataSource which
        /// this control is bound to.
        /// </summary>
        [Category("Data")]
        [Description("The name of the public property bound to this control.  This should be a property of the Persistent object set into the containing PersistentControl's DataSource.")]
        public string DataPropertyName {
            get { return dataPropertyName; }
            set { dataPropertyName = value; }
        }

        /// <summary>
        /// When set, the user cannot change the checked state.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether the user is prevented from changing the checked state.")]
        [DefaultValue(false)]
        public bool ReadOnly {
            get { return readOnly; }
            set {
                readOnly = value;
                AutoCheck = !value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LayoutStyle LayoutStyle {
            get { return layoutStyle == null ? PWindow.FindEffectiveStyle(this) : layoutStyle; }
            set {
                layoutStyle = value;
                ApplyLayoutStyle();
            }
        }
        private LayoutStyle layoutStyle;

        [Category("Layout"), Description("Indicates whether layout styles should be applied to this control at run time."), DefaultValue(true)]
        public bool UseAppliedStyles {
            get { return useAppliedStyles; }
            set { useAppliedStyles = value; }
        }
        private bool useAppliedStyles = true;

        public void ApplyLayoutStyle() {
            if (!useAppliedStyles) return;
            LayoutStyle style = LayoutStyle;
            if (style == null) return;

            TextStyle formStyle = style.FormTextStyle;
            Font = formStyle.Font;
            ForeColor = formStyle.ForegroundColour;
            FlatStyle = DesktopUserInterface.ToFlatStyle(style.ButtonFlatStyle);
            Margin = DesktopUserInterface.ControlMargin(CaptionPosition._undefined_, style);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int AttachedControlWidth {
            get { return 0; }
        }

        /// <summary>
        /// This method is called by the Ixdevex library to bind this control to an IPContainer, if required.
        /// </summary>
        /// <param name="pc">The IPContainer that this control should be displayed within.</param>
        public void SetBindings(IPContainer pc) {
            if (!String.IsNullOrEmpty(dataPropertyName) && pc != null && pc.DataSource != null) {
                DataBindings.Clear();
                DataBindings.Add("Checked", pc.DataSource, dataPropertyName, false, DataSourceUpdateMode.OnPropertyChanged);
            }
        }
    }
}
