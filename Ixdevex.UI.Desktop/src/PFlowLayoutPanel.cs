/*
 * Flow layout panel whose background colour follows the form text style of its effective layout
 * style. Setting LayoutStyle to a new value reapplies styles through PWindow.ApplyEffectiveStyle.
 */
using System.Windows.Forms;
using System.ComponentModel;

using Ixdevex;

namespace Ixdevex.UI.Desktop
{
    [Designer("System.Windows.Forms.Design.PanelDesigner, System.Design")]
    public class PFlowLayoutPanel : FlowLayoutPanel, IStyled
    {
        private LayoutStyle layoutStyle;

        private bool useAppliedStyles = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LayoutStyle LayoutStyle
        {
            get
            {
                // An explicitly set style wins; otherwise it is looked up from the containing
                // window.
                return layoutStyle != null ? layoutStyle : PWindow.FindEffectiveStyle(this);
            }
            set
            {
                if (value == layoutStyle)
                    return;

                layoutStyle = value;
                PWindow.ApplyEffectiveStyle(this);
            }
        }

        [Category("Layout")]
        [DefaultValue(true)]
        [Description("Indicates whether layout styles should be applied to this control at run time.")]
        public bool UseAppliedStyles
        {
            get { return useAppliedStyles; }
            set { useAppliedStyles = value; }
        }

        public void ApplyLayoutStyle()
        {
            // Makes no change when applied styles are off or no style is found. Only the
            // background colour is taken from the style.
            if (!useAppliedStyles)
                return;
            
            LayoutStyle layoutStyle = LayoutStyle;
            if (layoutStyle == null)
                return;

            BackColor = layoutStyle.FormTextStyle.BackgroundColour;
        }
    }
}
