using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
	public class PEmptyContainer : PContainer
	{
		private System.ComponentModel.IContainer components = null;

		public PEmptyContainer() : base()
		{
			InitializeComponent();
			contentPanel.ContextMenuStrip = titleLabel.ContextMenuStrip;
		}
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();

			this.contentPanel.BackColor = SystemColors.Control;

			this.contentPanel.Location = new Point(2, 2);
			this.contentPanel.Size = new Size(451, 262);
			this.titleLabel.Size = new Size(451, 0);

			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;

			this.BackColor = SystemColors.Control;
			this.Name = "PEmptyContainer";
			this.BorderType = new BorderType(1);
			this.TitleVisibility = new TitleVisibility(1);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
