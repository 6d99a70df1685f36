/*
 * Shows a short error message beside an image and, on request, reveals the full detail text,
 * growing itself and its host control to fit.
 */
using System;
using System.Drawing;

namespace Ixdevex.UI.Desktop
{
    public partial class ErrorReportForm : PContainer
    {
        const int maxDetailHeight = 500;
        private PAccessButton showDetailButton;
        private PBoundLabel detailMessageLabel;
        private PBoundLabel simpleMessageLabel;
        private PBoundLabel imageLabel;
        
        public ErrorReportForm()
        {
            InitializeComponent();
        }

        private void showDetailButton_Click(object sender, EventArgs e)
        {
            contentPanel.SuspendLayout();
            // Measures the detail text at the label's current width with the height capped at 500,
            // then grows the label, this control and the control two levels up by the same
            // difference; for example, a preferred height of 180 against the current 23 adds 157
            // to each.
            Size maxSize = new Size(detailMessageLabel.Width, maxDetailHeight);
            int preferredHeight = Math.Min(detailMessageLabel.GetPreferredSize(maxSize).Height, maxDetailHeight);
            int heightOffset = preferredHeight - detailMessageLabel.Height;
            detailMessageLabel.Height = preferredHeight;
            this.Height += heightOffset;
            this.Parent.Parent.Height += heightOffset;
            detailMessageLabel.Visible = true;
            showDetailButton.Visible = false;

            Refit();
            contentPanel.ResumeLayout();
        }

        public ErrorReportForm(string simpleMessage, string detailMessage)
            : this()
        {
            this.simpleMessageLabel.Text = simpleMessage;
            this.detailMessageLabel.Text = detailMessage;
        }
    }
}
