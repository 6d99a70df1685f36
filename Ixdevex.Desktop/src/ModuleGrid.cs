/*
 * Lists Module records in a read-only, titled grid with a show-action column and name and
 * folder-path text columns, all bound through one binding source typed to Module.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Ixdevex;
using Ixdevex.UI;
using Ixdevex.UI.Desktop;
using System.Collections.Generic;
using System.ServiceProcess;
using System.IO;

namespace Ixdevex.Desktop
{
	/// <summary>
	/// Relies on contentPanel and titleLabel from PContainer: the grid fills the content panel,
	/// placed at y 18 under the 18-high title, so 18 + 109 gives the control's height of 127.
	/// </summary>
	public class ModuleGrid : PContainer
	{
		private PGrid ixdevexGrid;
		private BindingSource bindingSource;
		private PGridOperationColumn opColShow;
		private PGridTextBoxColumn txtColName;
		private PGridTextBoxColumn txtColProjectFolderPath;
		private IContainer components = null;

		public ModuleGrid()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			// The binding source was created with components as its owner, so this releases it
			// too.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Setting DataSource to typeof(Module) gives the binding source Module's shape with an
		/// empty list; AutoGenerateColumns is off, so only the three declared columns appear.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			DataGridViewCellStyle gridCellStyle = new DataGridViewCellStyle();
			this.ixdevexGrid = new PGrid();
			this.opColShow = new PGridOperationColumn();
			this.txtColName = new PGridTextBoxColumn();
			this.txtColProjectFolderPath = new PGridTextBoxColumn();
			this.bindingSource = new BindingSource(this.components);
			this.contentPanel.SuspendLayout();
			((ISupportInitialize)(this.ixdevexGrid)).BeginInit();
			((ISupportInitialize)(this.bindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.ixdevexGrid);
			this.contentPanel.Location = new Point(0, 18);
			this.contentPanel.Size = new Size(457, 109);
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = SystemColors.GradientActiveCaption;
			this.titleLabel.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.Size = new Size(457, 18);
			// 
			// ixdevexGrid
			// 
			this.ixdevexGrid.AllowUserToAddRows = false;
			this.ixdevexGrid.AllowUserToDeleteRows = false;
			this.ixdevexGrid.AutoGenerateColumns = false;
			this.ixdevexGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.ixdevexGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ixdevexGrid.Columns.AddRange(new DataGridViewColumn[] {
				this.opColShow,
				this.txtColName,
				this.txtColProjectFolderPath});
			this.ixdevexGrid.DataPropertyName = null;
			this.ixdevexGrid.DataSource = this.bindingSource;
			gridCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			gridCellStyle.BackColor = SystemColors.Window;
			gridCellStyle.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			gridCellStyle.ForeColor = SystemColors.WindowText;
			gridCellStyle.SelectionBackColor = SystemColors.Highlight;
			gridCellStyle.SelectionForeColor = SystemColors.HighlightText;
			gridCellStyle.WrapMode = DataGridViewTriState.False;
			this.ixdevexGrid.DefaultCellStyle = gridCellStyle;
			this.ixdevexGrid.Dock = DockStyle.Fill;
			this.ixdevexGrid.Location = new Point(0, 0);
			this.ixdevexGrid.Name = "ixdevexGrid";
			this.ixdevexGrid.RowHeadersWidth = 25;
			this.ixdevexGrid.ScrollBars = ScrollBars.Vertical;
			this.ixdevexGrid.Size = new Size(457, 109);
			this.ixdevexGrid.TabIndex = 0;
			// 
			// opColShow
			// 
			this.opColShow.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.opColShow.HeaderText = "Show";
			this.opColShow.Name = "opColShow";
			this.opColShow.OperationName = "Ixdevex.Persistent.Object.Show";
			this.opColShow.Parameters = null;
			this.opColShow.Width = 40;
			// 
			// txtColName
			// 
			this.txtColName.DataPropertyName = "Name";
			this.txtColName.FillWeight = 224F;
			this.txtColName.HeaderText = "Name";
			this.txtColName.MaxInputLength = 100;
			this.txtColName.Name = "txtColName";
			this.txtColName.ReadOnly = true;
			// 
			// txtColProjectFolderPath
			// 
			this.txtColProjectFolderPath.DataPropertyName = "ProjectFolderPath";
			this.txtColProjectFolderPath.FillWeight = 224F;
			this.txtColProjectFolderPath.HeaderText = "Project Folder Path";
			this.txtColProjectFolderPath.MaxInputLength = 5000;
			this.txtColProjectFolderPath.Name = "txtColProjectFolderPath";
			this.txtColProjectFolderPath.ReadOnly = true;
			// 
			// bindingSource
			// 
			this.bindingSource.DataSource = typeof(Module);
			// 
			// ModuleGrid
			// 
			this.Name = "ModuleGrid";
			this.Size = new Size(457, 127);
			this.TitleBackColor = SystemColors.GradientActiveCaption;
			this.TitleFont = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.BorderType = BorderType.Single;
			this.TitleVisibility = TitleVisibility.AlwaysVisible;
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			((ISupportInitialize)(this.ixdevexGrid)).EndInit();
			((ISupportInitialize)(this.bindingSource)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
