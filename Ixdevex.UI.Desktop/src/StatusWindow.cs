/*
 * Shows a status message, an optional progress bar and a changes count in a fixed dialogue.
 * SetStatus and GetStatus may be called from any thread, as each moves itself onto the form's UI
 * thread before touching the labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
	/// <summary>
	/// A small window that shows the status (message, progress and count of changes) while no
	/// PWindow exists yet, e.g. while connecting and logging in.
	/// </summary>
	public class StatusWindow : Form, IStatusTarget
	{
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label changesCount;

		public StatusWindow()
		{
			InitializeComponent();
		}

		public void SetStatus(string message, float percentComplete, int count)
		{
			// A call from another thread is queued with BeginInvoke and returns at once, without
			// waiting for the update.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new Work<string, float, int>(SetStatus), new object[] { message, percentComplete, count });
				return;
			}
			statusLabel.Text = message;
			// A value outside 0–100, such as -1, hides the bar; 42.7 shows as 42.
			if (percentComplete < 0f || percentComplete > 100f)
				progressBar.Visible = false;
			else
			{
				progressBar.Visible = true;
				progressBar.Value = (int)percentComplete;
			}
			changesCount.Text = "Changes: " + count;
			Application.DoEvents();
		}

		public string GetStatus()
		{
			if (this.InvokeRequired)
				return (string)Invoke(new Function<string>(GetStatus));
			return statusLabel.Text;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.statusLabel = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.changesCount = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// statusLabel
			// 
			this.statusLabel.Location = new System.Drawing.Point(12, 12);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(376, 36);
			this.statusLabel.TabIndex = 0;
			this.statusLabel.Text = "Starting";
			this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(12, 54);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(280, 16);
			this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			this.progressBar.TabIndex = 1;
			this.progressBar.Visible = false;
			// 
			// changesCount
			// 
			this.changesCount.Location = new System.Drawing.Point(298, 54);
			this.changesCount.Name = "changesCount";
			this.changesCount.Size = new System.Drawing.Size(90, 16);
			this.changesCount.TabIndex = 2;
			this.changesCount.Text = "Changes: 0";
			this.changesCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// StatusWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(400, 82);
			this.ControlBox = false;
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.changesCount);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "StatusWindow";
			this.ShowIcon = false;
			this.ShowInTaskbar = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Ixdevex";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
