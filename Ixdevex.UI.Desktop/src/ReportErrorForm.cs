/*
 * Shows an error dialog with a short message and an optional detail message that stays hidden
 * until asked for, and saves both to a text report. The constructor builds a fixed header once,
 * from the time, user, machine, app domain, thread and execution context. The detail button grows
 * the form to fit the detail label. The report button writes through WriteErrorToStream, and if
 * anything throws it writes a timestamped file in the Personal folder instead.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Ixdevex;

namespace Ixdevex.UI.Desktop {
	/// <summary>
	/// Displays details of errors and exceptions to the user, and provides
	/// facilities to save a text version of the logs and other detail in
	/// a text report file.
	/// </summary>
	partial class ReportErrorForm : Form {
		private const int maxDetailHeight = 500;
		private string fixedDetail;
		private UserInterface ui;

		internal ReportErrorForm(string simpleMessage, string detailMessage, Font font, UserInterface ui) {
			InitializeComponent();

			this.ui = ui;

			var thread = System.Threading.Thread.CurrentThread;
			var threadName = thread.Name;
			// An unnamed thread is labelled by its managed id padded to three digits, so id 7
			// gives "WorkerThread_007".
			if (String.IsNullOrEmpty(threadName)) threadName = "WorkerThread_" + thread.ManagedThreadId.ToString("000");

			fixedDetail =
					string.Format(
						"Error report generated at {0}\n" + 
						"User: {1}/{2}   Computer: {3}\n" + 
						"AppDomain: {4}   Thread: {5}\n" +
						"Execution context: {6}",
						DateTime.Now,
						System.Environment.UserDomainName, System.Environment.UserName,
						System.Environment.MachineName,
						AppDomain.CurrentDomain.FriendlyName, threadName,
						ExecutionContext.Location);

			simpleMessageLabel.Text = simpleMessage;
			// A null or empty detail hides the detail button, so the form can never expand to show
			// an empty label.
			if (String.IsNullOrEmpty(detailMessage)) {
				detailButton.Visible = false;
				detailMessageLabel.Text = String.Empty;
			} else
				detailMessageLabel.Text = detailMessage;

			if (font != null) Font = font;
		}

		private void detailButton_Click(object sender, EventArgs e) {

			SuspendLayout();

			// The label's preferred height is measured at its current width and capped at
			// maxDetailHeight (500 px).
			Size availableSize = new Size(detailMessageLabel.Width, maxDetailHeight);
			detailMessageLabel.Height = detailMessageLabel.GetPreferredSize(availableSize).Height;

			// The space below the button's top is kept under the grown label; for example, Height
			// 167, Top 86 and margin 10 give 91.
			int buttonToBottomMargin = Height - detailButton.Top + detailButton.Margin.Top;

			Height = detailMessageLabel.Bottom + buttonToBottomMargin;
			detailMessageLabel.Visible = true;
			detailButton.Visible = false;

			ResumeLayout();
		}

		private void createReportButton_Click(object sender, EventArgs e) {
			try {
				using (SaveFileDialog sfd = new SaveFileDialog()) {

					sfd.Title = "Specify file to receive error report";
					sfd.Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*";
					sfd.FilterIndex = 1;
					sfd.DefaultExt = "txt";

					DialogResult result = sfd.ShowDialog();

					if (result == DialogResult.OK) {
						using (Stream reportStream = sfd.OpenFile())
							WriteErrorToStream(reportStream);
					}
				}
			} catch {
				// The second-resolution stamp keeps fallback file names distinct between reports.
				string stamp = DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss");
				string reportFile = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + "ErrorReport_" + stamp + ".txt";

				using (Stream reportStream = new FileStream(reportFile, FileMode.Create))
					WriteErrorToStream(reportStream);

				if (ui != null) ui.Inform("Error report written to {0}", reportFile);
			}
		}

		private void WriteErrorToStream(Stream stream) {
			using (StreamWriter sw = new StreamWriter(stream)) {
				sw.WriteLine(fixedDetail);
				sw.WriteLine();
				sw.WriteLine(simpleMessageLabel.Text);
				sw.WriteLine();
				sw.WriteLine(detailMessageLabel.Text);
				sw.WriteLine();

				sw.WriteLine();
				// The logs come last, after the header, both messages and the blank separator
				// lines.
				string logs = Logger.GetLogs();
				sw.Write(logs);
			}
		}
	}
}
