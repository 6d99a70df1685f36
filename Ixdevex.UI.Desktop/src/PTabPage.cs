using System;
using System.Windows.Forms;
using System.Drawing;
using Ixdevex;
using System.ComponentModel;

namespace Ixdevex.UI.Desktop {

    /// <summary>
    /// This class is used to associate a Pane class in Ixdevex metadata to a subordinate set of controls within a
    /// TabControl.
    /// </summary>
    public class PTabPage : TabPage, IStyled {
        private const int extraWidth = 30;
        private Pane pane;
        private IPContainer pContainer = null;
        private IClassified bound;
        private LayoutStyle layoutStyle;
        private bool useAppliedStyles = true;

        /// <summary>
        /// Default constructor - should only be used within the Visual Studio 2005 designer.
        /// </summary>
        public PTabPage() {}

        /// <summary>
        /// This constructor should be used to create a new PTabPage in code.
        /// </summary>
        /// <param name="pane">The Pane whose layout is to be reproduced on this page.</param>
        public PTabPage(Pane pane) {
            ControlAdded += PTabPage_ControlAdded;
            ControlRemoved += PTabPage_ControlRemoved;
            Padding = new Padding(0);   // because we want the button to fully cover the right-hand edge
            this.pane = pane;
        }

        private void PTabPage_ControlAdded(object sender, ControlEventArgs e) {
            pContainer = e.Control as IPContainer;
            if (pContainer != null) {
                bound = pContainer.DataSource;
                if(bound != null) {
                    this.Text = bound.NominativeText + ExtraSpaces();
                    this.ToolTipText = bound.TitleText;
                }
            }
        }

        private void PTabPage_ControlRemoved(object sender, ControlEventArgs e) {
            if (Object.ReferenceEquals(pContainer, e.Control)) {
                pContainer = null;
                this.Text = string.Empty;
                this.ToolTipText = null;
            }
        }

        private static string extraSpaces;

        private string ExtraSpaces() {
            if (extraSpaces == null) {
                extraSpaces = new string(' ', 50);
                TextStyle style = ((PWindow) FindForm()).LayoutStyle.FormTextStyle;
                int width = style.TextWidth("n" + extraSpaces + "n") - style.TextWidth("nn");  // spaces between letters: trailing ones may measure nothing
                int numSpaces = 1500 / width;
                extraSpaces = extraSpaces.Substring(0, numSpaces);
            }
            return extraSpaces;

        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (pContainer != null) ((IDisposable)pContainer).Dispose();
            }
            base.Dispose(disposing);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        internal IPContainer PContainer {
            get { return pContainer; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public Pane Pane {
            get { return pane; }
            set { pane = value; }
        } 

        internal void RedrawTab() {
            ((PTabContainer)this.Parent).DrawTab(this);
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LayoutStyle LayoutStyle {
            get { return layoutStyle == null ? PWindow.FindEffectiveStyle(this) : layoutStyle; }
            set {
                if (value == layoutStyle) return;
                layoutStyle = value;
                PWindow.ApplyEffectiveStyle(this);
            }
        }

        [DefaultValue(true), Category("Layout"), Description("Indicates whether layout styles should be applied to this control at run time.")]
        public bool UseAppliedStyles {
            get { return useAppliedStyles; }
            set { useAppliedStyles = value; }
        }

        public void ApplyLayoutStyle() {
            if (!useAppliedStyles) return;
            LayoutStyle style = LayoutStyle;
            if (style == null) return;

            TextStyle ts = style.FormTextStyle;
            Font = ts.Font;
            BackColor = ts.BackgroundColour;
            ForeColor = ts.ForegroundColour;
        }

    }
}
