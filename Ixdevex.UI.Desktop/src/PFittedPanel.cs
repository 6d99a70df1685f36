/*
 * Panel that at run time swaps in a PLayoutEngine, so its child controls are scaled from their
 * recorded positions whenever the panel resizes. Its font and colours come from the form text
 * style of the effective layout style. Setting LayoutStyle to a new value reapplies styles through
 * PWindow.ApplyEffectiveStyle.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Layout;
using System.ComponentModel;

using Ixdevex;

namespace Ixdevex.UI.Desktop
{
    [Designer("System.Windows.Forms.Design.PanelDesigner, System.Design")]
    public class PFittedPanel : Panel, IStyled
    {
        private PLayoutEngine layoutEngine;
        private LayoutStyle layoutStyle;
        private bool useAppliedStyles = true;

        private bool fitControls = true;

        [Category("Layout")]
        [DefaultValue(true)]
        [Description("Indicates whether controls will be repositioned and resized at run time to fit into the container.")]
        public bool FitControls { get { return fitControls; } set { fitControls = value; } }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override LayoutEngine LayoutEngine
        {
            get
            {
                // The default engine is used in the designer, when fitting is off, or while the
                // panel has no controls.
                if (DesignMode || !fitControls || Controls.Count == 0)
                    return base.LayoutEngine;

                // Created once and kept, so the layout it records on its first pass is the one
                // every later pass scales from.
                if (layoutEngine == null)
                    layoutEngine = new PLayoutEngine(this);
                return layoutEngine;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual LayoutStyle LayoutStyle
        {
            get
            {
                return layoutStyle != null ? layoutStyle : PWindow.FindEffectiveStyle(this);
            }
            set
            {
                // Assigning the same style again is ignored, so styles are not reapplied
                // needlessly.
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
            // Does nothing when applied styles are switched off or no style is found.
            if (!useAppliedStyles)
                return;
            
            LayoutStyle layoutStyle = LayoutStyle;
            if (layoutStyle == null)
                return;

            TextStyle ts = layoutStyle.FormTextStyle;
            Font = ts.Font;
            BackColor = ts.BackgroundColour;
            ForeColor = ts.ForegroundColour;
        }
    }
}
