/*
 * Shows ObjectClass items in a titled container as one read-only Name column that fills the width,
 * bound through a BindingSource typed to ObjectClass, with row adding and deleting turned off.
 */
using System.Windows.Forms;

namespace Ixdevex.Desktop
{
	public class ObjectClassNameGrid : Ixdevex.UI.Desktop.PContainer
	{
		private Ixdevex.UI.Desktop.PGrid ixdevexGrid;
		private System.Windows.Forms.BindingSource bindingSource;
		private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColFriendlyName;


		#region Dispose functions 
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region "Component Designer generated code for grid"

		// NOTE: The following procedure is required by the Component Designer
		// It can be modified using the Component Designer.  
		// Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
			this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.txtColFriendlyName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
			this.contentPanel.Controls.Add(this.ixdevexGrid);
			this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.contentPanel.Location = new System.Drawing.Point(2, 19);
			this.contentPanel.Size = new System.Drawing.Size(188, 196);
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.titleLabel.Size = new System.Drawing.Size(188, 17);
			// 
			// grid
			// 
			this.ixdevexGrid.AllowUserToAddRows = false;
			this.ixdevexGrid.AllowUserToDeleteRows = false;
			this.ixdevexGrid.AutoGenerateColumns = false;
			this.ixdevexGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.ixdevexGrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.ixdevexGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ixdevexGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.txtColFriendlyName});
			this.ixdevexGrid.DataSource = this.bindingSource;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.ixdevexGrid.DefaultCellStyle = dataGridViewCellStyle1;
			this.ixdevexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ixdevexGrid.Location = new System.Drawing.Point(0, 0);
			this.ixdevexGrid.Name = "ixdevexGrid";
			this.ixdevexGrid.RowHeadersWidth = 25;
			this.ixdevexGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.ixdevexGrid.Size = new System.Drawing.Size(188, 196);
			this.ixdevexGrid.TabIndex = 0;
			// 
			// ixdevexGrid
			// 
			this.ixdevexGrid.DataPropertyName = null;
			// 
			// bindingSource
			// 
			this.bindingSource.DataSource = typeof(Ixdevex.ObjectClass);
			// 
			// txtColFriendlyName
			// 
			this.txtColFriendlyName.DataPropertyName = "FriendlyName";
			this.txtColFriendlyName.FillWeight = 192F;
			this.txtColFriendlyName.HeaderText = "Name";
			this.txtColFriendlyName.MaxInputLength = 100;
			this.txtColFriendlyName.Name = "txtColFriendlyName";
			this.txtColFriendlyName.ReadOnly = true;
			// 
			// ObjectClassNameGrid
			// 
			this.Name = "ObjectClassNameGrid";
			this.Size = new System.Drawing.Size(192, 217);
			this.TitleBackColor = System.Drawing.SystemColors.InactiveCaption;
			this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.contentPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Created by InitializeComponent and owns the binding source; Dispose releases it only
		/// when disposing is true.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ObjectClassNameGrid()
		{
			InitializeComponent();
		}
	}
}
