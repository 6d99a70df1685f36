/*
 * Shows a message above a list box of the given items, lets the user pick one (or several when
 * MultiSelect is on), and hands the pick back through ChosenObject or ChosenObjects after the
 * dialogue closes. The collection constructor fills the list and preselects the first item. The Ok
 * button, Enter and a double-click on a selected item all end the dialogue with DialogResult.OK,
 * while Cancel and Esc end it with Cancel. ApplyLayoutStyle copies a LayoutStyle's text styles and
 * button flat style onto the controls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
	/// <summary>
	/// Asks the user to choose one (or, with MultiSelect, several) of the items of a collection.
	/// The dialogue disposes itself at once when there is nothing to choose from.
	/// </summary>
	public class ChoiceDialogue : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button OkButton;
		private System.Windows.Forms.Label MessageLabel;
		private System.Windows.Forms.ListBox ChoiceBox;
		private System.Windows.Forms.Button CancButton;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ChoiceDialogue()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		public ChoiceDialogue(DesktopUserInterface ui, string message, ICollection collection) : this()
		{
			MessageLabel.Text = message;
			// The message is set before this check, and the caller gets back an already disposed
			// form here, so it needs to check IsDisposed before showing it.
			if (collection == null || collection.Count == 0)
			{
				Dispose();
				return;
			}
			foreach (object item in collection)
				ChoiceBox.Items.Add(item);
			// In single-select mode an item is therefore already chosen when the dialogue opens,
			// so Ok without a click still returns the first item.
			ChoiceBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Whether several items can be chosen.
		/// </summary>
		[DefaultValue(false), Category("Behavior"), Description("Whether several items can be chosen.")]
		public bool MultiSelect
		{
			// MultiExtended lets Shift and Ctrl extend the selection, and setting false goes back
			// to exactly one item.
			get { return ChoiceBox.SelectionMode == SelectionMode.MultiExtended; }
			set { ChoiceBox.SelectionMode = value ? SelectionMode.MultiExtended : SelectionMode.One; }
		}

		/// <summary>
		/// The item chosen, or null.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object ChosenObject
		{
			// In multi-select mode this is only the first of the selected items, so ChosenObjects
			// is needed to get them all.
			get { return ChoiceBox.SelectedItem; }
		}

		/// <summary>
		/// The items chosen, in list order.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<object> ChosenObjects
		{
			// The list is built anew on each call, so later changes to the list box selection do
			// not alter a list already returned, and it is empty when nothing is chosen.
			get
			{
				List<object> chosen = new List<object>();
				foreach (object item in ChoiceBox.SelectedItems)
					chosen.Add(item);
				return chosen;
			}
		}

		public void ApplyLayoutStyle(LayoutStyle style)
		{
			// A null style leaves the designer's look. Otherwise FormTextStyle colours the form
			// and the message, and DataTextStyle styles the list.
			if (style == null) return;
			TextStyle formStyle = style.FormTextStyle;
			TextStyle dataStyle = style.DataTextStyle;
			BackColor = formStyle.BackgroundColour;
			MessageLabel.Font = formStyle.Font;
			MessageLabel.ForeColor = formStyle.ForegroundColour;
			ChoiceBox.Font = dataStyle.Font;
			ChoiceBox.ForeColor = dataStyle.ForegroundColour;
			ChoiceBox.BackColor = dataStyle.BackgroundColour;
			OkButton.FlatStyle = DesktopUserInterface.ToFlatStyle(style.ButtonFlatStyle);
			CancButton.FlatStyle = DesktopUserInterface.ToFlatStyle(style.ButtonFlatStyle);
		}

		private void ChoiceBox_DoubleClick(object sender, EventArgs e)
		{
			// The dialogue closes with OK only when an item is selected, which matches what the Ok
			// button would return.
			if (ChoiceBox.SelectedItem != null)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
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
			this.ChoiceBox = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// OkButton
			// 
			this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OkButton.Location = new System.Drawing.Point(176, 264);
			this.OkButton.Name = "OkButton";
			this.OkButton.TabIndex = 2;
			this.OkButton.Text = "&Ok";
			// 
			// CancButton
			// 
			this.CancButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CancButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancButton.Location = new System.Drawing.Point(256, 264);
			this.CancButton.Name = "CancButton";
			this.CancButton.TabIndex = 3;
			this.CancButton.Text = "&Cancel";
			// 
			// MessageLabel
			// 
			this.MessageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.MessageLabel.Location = new System.Drawing.Point(16, 12);
			this.MessageLabel.Name = "MessageLabel";
			this.MessageLabel.Size = new System.Drawing.Size(312, 40);
			this.MessageLabel.TabIndex = 0;
			// 
			// ChoiceBox
			// 
			this.ChoiceBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.ChoiceBox.IntegralHeight = false;
			this.ChoiceBox.Location = new System.Drawing.Point(16, 56);
			this.ChoiceBox.Name = "ChoiceBox";
			this.ChoiceBox.Size = new System.Drawing.Size(312, 196);
			this.ChoiceBox.TabIndex = 1;
			this.ChoiceBox.DoubleClick += new System.EventHandler(this.ChoiceBox_DoubleClick);
			// 
			// ChoiceDialogue
			// 
			this.AcceptButton = this.OkButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancButton;
			this.ClientSize = new System.Drawing.Size(344, 299);
			this.Controls.Add(this.ChoiceBox);
			this.Controls.Add(this.MessageLabel);
			this.Controls.Add(this.CancButton);
			this.Controls.Add(this.OkButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChoiceDialogue";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Choose";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
