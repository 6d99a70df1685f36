/*
 * A modal prompt dialog. A label shows the prompt and a text box takes one line of input. The Ok
 * and Cancel buttons carry DialogResult OK and Cancel, and AcceptButton and CancelButton also tie
 * them to the Enter and Escape keys.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
	public class InputBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Label MessageLabel;
		private System.Windows.Forms.TextBox EntryBox;
		private System.Windows.Forms.Button CancButton;
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public InputBox()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public InputBox(string prompt) : this()
		{
			// Chaining to the parameterless constructor runs InitializeComponent first, so
			// MessageLabel already exists when the prompt is assigned.
			MessageLabel.Text = prompt;
		}
		
		public string Result
		{
			// Leading and trailing whitespace is removed, so input of only spaces reads as an
			// empty string.
			get { return EntryBox.Text.Trim(); }
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.OkButton = new System.Windows.Forms.Button();
			this.CancButton = new System.Windows.Forms.Button();
			this.MessageLabel = new System.Windows.Forms.Label();
			this.EntryBox = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// OkButton
			// 
			this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkButton.Location = new System.Drawing.Point(256, 16);
			this.OkButton.Name = "OkButton";
			this.OkButton.TabIndex = 2;
			this.OkButton.Text = "&Ok";
			// 
			// CancButton
			// 
			this.CancButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancButton.Location = new System.Drawing.Point(256, 56);
			this.CancButton.Name = "CancButton";
			this.CancButton.TabIndex = 3;
			this.CancButton.Text = "&Cancel";
			// 
			// MessageLabel
			// 
			this.MessageLabel.Location = new System.Drawing.Point(24, 16);
			this.MessageLabel.Name = "MessageLabel";
			this.MessageLabel.Size = new System.Drawing.Size(216, 64);
			this.MessageLabel.TabIndex = 0;
			// 
			// EntryBox
			// 
			this.EntryBox.Location = new System.Drawing.Point(16, 96);
			this.EntryBox.Name = "EntryBox";
			this.EntryBox.Size = new System.Drawing.Size(312, 20);
			this.EntryBox.TabIndex = 1;
			this.EntryBox.Text = "";
			// 
			// InputBox
			// 
			this.AcceptButton = this.OkButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancButton;
			this.ClientSize = new System.Drawing.Size(344, 135);
			this.Controls.Add(this.EntryBox);
			this.Controls.Add(this.MessageLabel);
			this.Controls.Add(this.CancButton);
			this.Controls.Add(this.OkButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputBox";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Enter Value";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
