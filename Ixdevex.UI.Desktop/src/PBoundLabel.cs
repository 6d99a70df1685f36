using System;
using System.Windows.Forms;
using System.ComponentModel;
using Ixdevex;

namespace Ixdevex.UI.Desktop {
    /// <summary>
    /// A PLabel is a Label that can act as a standard IPControl for PersistentControl.  It is not intended
    /// that an entire object should be captioned; rather, this control will typically be used to show
    /// the NominativeText property of a linked or related object.
    /// </summary>
    public class PBoundLabel : System.Windows.Forms.Label, IPControl, IStyled {
        private string dataPropertyName;
        private ShouldResize shouldResize = ShouldResize.Neither;

        /// <summary>
        /// Default constructor - should be used within VS2005 designer.
        /// </summary>
        public PBoundLabel() {}

        /// <summary>
        /// Indicates how this control should resize when its parent container size changes.
        /// </summary>
        [DefaultValue(ShouldResize.Neither)]
        [Category("Layout")]
        [Description("Indicates how this control should resize when its parent container size changes.")]
        public ShouldResize ShouldResize {
            get { return shouldResize; }
            set { 
                shouldResize = value;
            }
        }

        /// <summary>
        /// The name of the public property of the containing PersistentControl's DataSource which
        /// this control is bound to.
        /// </summary>
        [Category("Data")]
        [Description("The name of the public property bound to this control.  This should be a property of the Persistent object set into the containing PersistentControl's DataSource.")]
        public string DataPropertyName {
            get {
                return dataPropertyName;
            }
            set {
                dataPropertyName = value;
            }
        }

        /// <summary>
        /// The ReadOnly property is required by the IPControl interface, but is currently ignored
        /// by this control type.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [DefaultValue(false)]
        public bool ReadOnly { 
            get { return false; } 
            set {} 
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
            if (dataPropertyName != String.Empty && pc != null) {
                DataBindings.Clear();
                DataBindings.Add("Text", pc.DataSource, dataPropertyName);
            }
        }
    }
}
