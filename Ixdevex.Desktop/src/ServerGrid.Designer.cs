using System;
using System.Windows.Forms;
using System.ServiceProcess;

namespace Ixdevex.Desktop
	{
	public class ServerGrid : Ixdevex.UI.Desktop.PContainer
		{
		private Ixdevex.UI.Desktop.PGrid ixdevexGrid;
		private System.Windows.Forms.BindingSource bindingSource;
		private Ixdevex.UI.Desktop.PGridOperationColumn opColStartService;
        private Ixdevex.UI.Desktop.PGridOperationColumn opColStopService;
        private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColHostName;
		private Ixdevex.UI.Desktop.PGridTextBoxColumn txtColServiceStateName;
		private ServicedPackageGrid grdServicedPackages;
		private bool statusInspectorRunning;

		/// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ServerGrid()
            {
            InitializeComponent();
            contentPanel.PerformLayout();  // recalculate layout of contentPanel, which includes ServicedPackageGrid

            // Start inspecting Server status
            Server.StartStatusInspector();
            statusInspectorRunning = true;
			this.HandleDestroyed += ServerGrid_HandleDestroyed;
            }

        private void ServerGrid_HandleDestroyed(object sender, EventArgs e)
            {
            // Terminate Server status inspecting, once
            if (!statusInspectorRunning) return;
            Server.StopStatusInspector();
            statusInspectorRunning = false;
            }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
            {
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            if (disposing) ServerGrid_HandleDestroyed(this, EventArgs.Empty);
            }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
			{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
			this.opColStartService = new Ixdevex.UI.Desktop.PGridOperationColumn();
			this.opColStopService = new Ixdevex.UI.Desktop.PGridOperationColumn();
			this.txtColHostName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
			this.txtColServiceStateName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
			this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.grdServicedPackages = new Ixdevex.Desktop.ServicedPackageGrid();
			this.contentPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.ixdevexGrid);
			this.contentPanel.Controls.Add(this.grdServicedPackages);
			this.contentPanel.Location = new System.Drawing.Point(2, 23);
			this.contentPanel.Size = new System.Drawing.Size(538, 465);
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.SystemColors.InactiveCaption;
			this.titleLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.titleLabel.Size = new System.Drawing.Size(538, 21);
			// 
			// ixdevexGrid
			// 
			this.ixdevexGrid.AllowUserToAddRows = false;
			this.ixdevexGrid.AllowUserToDeleteRows = false;
			this.ixdevexGrid.AutoGenerateColumns = false;
			this.ixdevexGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.ixdevexGrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.ixdevexGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.ixdevexGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.opColStartService, this.opColStopService, this.txtColHostName, this.txtColServiceStateName });
			this.ixdevexGrid.DataPropertyName = null;
			this.ixdevexGrid.DataSource = this.bindingSource;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.ixdevexGrid.DefaultCellStyle = dataGridViewCellStyle1;
			this.ixdevexGrid.Location = new System.Drawing.Point(0, 0);
			this.ixdevexGrid.Name = "ixdevexGrid";
			this.ixdevexGrid.RowHeadersWidth = 25;
			this.ixdevexGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.ixdevexGrid.Size = new System.Drawing.Size(538, 220);
			this.ixdevexGrid.TabIndex = 0;
			// 
			// opColStartService
			// 
			this.opColStartService.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.opColStartService.HeaderText = "Start service";
			this.opColStartService.Name = "opColStartService";
			this.opColStartService.OperationName = "Ixdevex.Server.Service.StartService";
			this.opColStartService.Parameters = null;
			this.opColStartService.Width = 72;
			// 
			// opColStopService
			// 
			this.opColStopService.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.opColStopService.HeaderText = "Stop service";
			this.opColStopService.Name = "opColStopService";
			this.opColStopService.OperationName = "Ixdevex.Server.Service.StopService";
			this.opColStopService.Parameters = null;
			this.opColStopService.Width = 72;
			// 
			// txtColHostName
			// 
			this.txtColHostName.DataPropertyName = "HostName";
			this.txtColHostName.FillWeight = 224F;
			this.txtColHostName.HeaderText = "Host Name";
			this.txtColHostName.MaxInputLength = 100;
			this.txtColHostName.Name = "txtColHostName";
			this.txtColHostName.ReadOnly = true;
			// 
			// txtColServiceStateName
			// 
			this.txtColServiceStateName.DataPropertyName = "ServiceStateName";
			this.txtColServiceStateName.FillWeight = 224F;
			this.txtColServiceStateName.HeaderText = "Service State";
			this.txtColServiceStateName.MaxInputLength = 100;
			this.txtColServiceStateName.Name = "txtColServiceStateName";
			this.txtColServiceStateName.ReadOnly = true;
			// 
			// bindingSource
			// 
			this.bindingSource.DataSource = typeof(Ixdevex.Server);
			// 
			// grdServicedPackages
			// 
			this.grdServicedPackages.BorderType = BorderType.Single;
			this.grdServicedPackages.BoundToMasterGrid = true;
			this.grdServicedPackages.ContainerLayout = null;
			this.grdServicedPackages.DataPropertyName = "ServicedPackages";
			this.grdServicedPackages.Location = new System.Drawing.Point(0, 218);
			this.grdServicedPackages.Name = "grdServicedPackages";
			this.grdServicedPackages.Padding = new System.Windows.Forms.Padding(2);
			this.grdServicedPackages.Size = new System.Drawing.Size(540, 247);
			this.grdServicedPackages.TabIndex = 6;
			this.grdServicedPackages.TitleBackColor = System.Drawing.SystemColors.InactiveCaption;
			this.grdServicedPackages.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.grdServicedPackages.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.grdServicedPackages.TitleVisibility = TitleVisibility.WhenNotTabbed;
			// 
			// ServerGrid
			// 
			this.Name = "ServerGrid";
			this.Size = new System.Drawing.Size(542, 490);
			this.TitleBackColor = System.Drawing.SystemColors.InactiveCaption;
			this.TitleFont = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.contentPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
			this.ResumeLayout(false);

			}

		#endregion

		}
	}
