/*
 * Shows a status message, a progress bar and a count of pending changes. Outside design mode the
 * constructor subscribes to Application.Idle and to the active session's transaction-list updates.
 * The Idle handler resets the message to "Ready" and hides the bar unless the last SetStatus made
 * the message sticky. The session handler refreshes the changes count. Styling comes from an
 * explicitly set LayoutStyle or else the effective style of the window hierarchy, and is reapplied
 * whenever the strip gains a parent.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using Ixdevex;

namespace Ixdevex.UI.Desktop {
    /// <summary>
    /// A StatusStrip whose look and feel conform to the Ixdevex user interface 
    /// conventions.
    /// </summary>
    public partial class PStatusStrip : StatusStrip, IStyled {
        private LayoutStyle layoutStyle;
        private Session activeSession;
        protected ToolStripStatusLabel statusLabel;
        protected ToolStripProgressBar progressBar;
        protected ToolStripStatusLabel changesCount;
        private bool useAppliedStyles = true;
        /// <summary>
        /// Set only by SetStatus when percentComplete exceeds 100, and cleared by every other
        /// SetStatus call; while true, idle processing leaves the message alone.
        /// </summary>
        private bool statusIsSticky = false;

        /// <summary>
        /// Constructor for PStatusStrip.
        /// </summary>
        public PStatusStrip() {
            InitializeComponent();
            if (!DesignMode) {
                Application.Idle += Application_Idle;
                // The session is captured once here, and the changes-count handler below reads
                // this same instance.
                activeSession = Session.ActiveSession;
                activeSession.TransactionListsUpdated += ActiveSession_TransactionListsUpdated;
            }
            this.ParentChanged += PStatusStrip_ParentChanged;
        }

        private void PStatusStrip_ParentChanged(object sender, EventArgs e) {
            // Styling waits for a parent because the fallback style is looked up through the
            // control hierarchy.
            if (this.Parent != null) PWindow.ApplyEffectiveStyle(this);
        }

        /// <summary>
        /// Set the status message, optionally with the percent complete.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="percentComplete"></param>
        /// <param name="modCount"></param>
        public void SetStatus(string message, float percentComplete, int modCount) {
            statusLabel.Text = message;
            statusIsSticky = false;
            // Negative means no progress to show, above 100 means a lasting message without a bar,
            // and 0 to 100 shows the bar with the value truncated, e.g. 42.7 becomes 42.
            if (percentComplete < 0f) {
                if (progressBar.Visible) progressBar.Visible = false;
            }
            else if (percentComplete > 100f) {
                if (progressBar.Visible) progressBar.Visible = false;
                statusIsSticky = true;
            }
            else {
                progressBar.Visible = true;
                progressBar.Value = (int) percentComplete;
            }
            changesCount.Text = "Changes: " + modCount;
        }

        /// <summary>
        /// Get or set the LayoutStyle this control should apply.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LayoutStyle LayoutStyle {
            get {
                // An explicitly assigned style wins; otherwise the style is resolved from the
                // window each time it is read.
                return layoutStyle != null ? layoutStyle : PWindow.FindEffectiveStyle(this);
            }
            set {
                layoutStyle = value;
                ApplyLayoutStyle();
            }
        }

        /// <summary>
        /// Determines whether to apply the PLayout Style from the Form hierarchy to this control.
        /// </summary>
        [Category("Layout"), Description("Indicates whether layout styles should be applied to this control at run time."), DefaultValue(true)]
        public bool UseAppliedStyles {
            get { return useAppliedStyles; }
            set { useAppliedStyles = value; }
        }

        /// <summary>
        /// Apply the layout style to this PStatusStrip
        /// </summary>
        public void ApplyLayoutStyle() {
            if (!useAppliedStyles) return;
            LayoutStyle style = LayoutStyle;
            if (style == null) return;
            TextStyle text = style.FormTextStyle;
            BackColor = (Color)text.BackgroundColour;
            statusLabel.Font = (Font)text.Font;
            statusLabel.BackColor = BackColor;
            statusLabel.ForeColor = (Color)text.ForegroundColour;
            changesCount.Font = (Font)text.Font;
            changesCount.BackColor = BackColor;
            changesCount.ForeColor = (Color)text.ForegroundColour;
            progressBar.BackColor = BackColor;
            // The strip is 1.3 font line heights tall, e.g. a 12-pixel line gives 15.6, truncated
            // to 15.
            Height = (int)(text.Font.GetHeight() * 1.3);
            // Inside a SplitContainer panel, the splitter is moved so that the strip's panel is
            // exactly the strip's height.
            SplitterPanel splitterPanel = this.Parent as SplitterPanel;
            if (splitterPanel != null) {
                SplitContainer splitContainer = (SplitContainer)splitterPanel.Parent;
                // A horizontal orientation stacks the panels, so the splitter moves along the
                // container's height; otherwise along its width.
                int oSize = splitContainer.Orientation == Orientation.Horizontal ? splitContainer.Height : splitContainer.Width;
                bool p1 = object.ReferenceEquals(splitterPanel, splitContainer.Panel1);
                // For Panel2 the distance leaves room for the splitter, e.g. 400 - 20 - 4 = 376.
                splitContainer.SplitterDistance = p1 ? Height : oSize - Height - splitContainer.SplitterWidth;
            }
        }

        /// <summary>
        /// Return the current status text of the status bar.
        /// </summary>
        /// <returns>The text currently shown in the status label.</returns>
        public string GetStatus() {
            return statusLabel.Text;
        }
        /// <summary>
        /// Idle fires once the message queue empties, so a non-sticky status stays visible only
        /// until pending work is done.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e) {
            if (!statusIsSticky) {
                statusLabel.Text = "Ready";
                progressBar.Visible = false;
            }
        }

        private void ActiveSession_TransactionListsUpdated(object sender, EventArgs e) {
            changesCount.Text = "Changes: " + activeSession.TransactionListCountTotal();
        }
    }
}
