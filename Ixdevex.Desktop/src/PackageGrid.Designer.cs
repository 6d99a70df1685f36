namespace Ixdevex.Desktop
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using Ixdevex;
    using Ixdevex.UI;
    using Ixdevex.UI.Desktop;

    /// <summary>
    /// Represents a grid of packages
    /// </summary>
    public class PackageGrid : PContainer
    {
        #region Controls
        PGrid ixdevexGrid;
        BindingSource bindingSource;
        PGridOperationColumn opColShow;
        PGridTextBoxColumn txtColFriendlyName;
        PGridTextBoxColumn nomColTargetLanguage;
        PGridAccessColumn gacColPersistentClasses;
        PGridAccessColumn gacColClassCategories;
        PGridAccessColumn gacColTargetDatabases;
        private System.ComponentModel.IContainer components = null;

        public PackageGrid()
        {
            InitializeComponent();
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
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() 
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PackageGrid));
            this.ixdevexGrid = new Ixdevex.UI.Desktop.PGrid();
            this.opColShow = new Ixdevex.UI.Desktop.PGridOperationColumn();
            this.txtColFriendlyName = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.nomColTargetLanguage = new Ixdevex.UI.Desktop.PGridTextBoxColumn();
            this.gacColPersistentClasses = new Ixdevex.UI.Desktop.PGridAccessColumn();
            this.gacColClassCategories = new Ixdevex.UI.Desktop.PGridAccessColumn();
            this.gacColTargetDatabases = new Ixdevex.UI.Desktop.PGridAccessColumn();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.contentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.ixdevexGrid);
            this.contentPanel.Location = new System.Drawing.Point(2, 19);
            this.contentPanel.Size = new System.Drawing.Size(596, 179);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.titleLabel.Size = new System.Drawing.Size(596, 17);
            // 
            // ixdevexGrid
            // 
            this.ixdevexGrid.AllowUserToAddRows = false;
            this.ixdevexGrid.AllowUserToDeleteRows = false;
            this.ixdevexGrid.AutoGenerateColumns = false;
            this.ixdevexGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.ixdevexGrid.BackgroundColor = System.Drawing.SystemColors.Control;
            this.ixdevexGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ixdevexGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.opColShow,
            this.txtColFriendlyName,
            this.nomColTargetLanguage,
            this.gacColPersistentClasses,
            this.gacColClassCategories,
            this.gacColTargetDatabases});
            this.ixdevexGrid.DataPropertyName = null;
            this.ixdevexGrid.DataSource = this.bindingSource;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.ixdevexGrid.DefaultCellStyle = dataGridViewCellStyle9;
            this.ixdevexGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ixdevexGrid.Location = new System.Drawing.Point(0, 0);
            this.ixdevexGrid.Name = "ixdevexGrid";
            this.ixdevexGrid.RowHeadersWidth = 25;
            this.ixdevexGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ixdevexGrid.Size = new System.Drawing.Size(596, 179);
            this.ixdevexGrid.TabIndex = 0;
            // 
            // opColShow
            // 
            this.opColShow.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.opColShow.HeaderText = "Show";
            this.opColShow.Name = "opColShow";
            this.opColShow.OperationName = "Ixdevex.Persistent.Object.Show";
            this.opColShow.Parameters = null;
            this.opColShow.Width = 40;
            // 
            // txtColFriendlyName
            // 
            this.txtColFriendlyName.DataPropertyName = "FriendlyName";
            this.txtColFriendlyName.FillWeight = 224F;
            this.txtColFriendlyName.HeaderText = "Friendly Name";
            this.txtColFriendlyName.MaxInputLength = 100;
            this.txtColFriendlyName.Name = "txtColFriendlyName";
            this.txtColFriendlyName.ReadOnly = true;
            // 
            // nomColTargetLanguage
            // 
            this.nomColTargetLanguage.DataPropertyName = "TargetLanguage";
            this.nomColTargetLanguage.FillWeight = 192F;
            this.nomColTargetLanguage.HeaderText = "Language";
            this.nomColTargetLanguage.Name = "nomColTargetLanguage";
            this.nomColTargetLanguage.ReadOnly = true;
            // 
            // gacColPersistentClasses
            // 
            this.gacColPersistentClasses.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.gacColPersistentClasses.DataPropertyName = "PersistentClasses";
            this.gacColPersistentClasses.DisplayLayout = null;
            this.gacColPersistentClasses.HeaderText = "Classes";
            this.gacColPersistentClasses.Image = ((System.Drawing.Image)(resources.GetObject("gacColPersistentClasses.Image")));
            this.gacColPersistentClasses.ImageKey = "Show";
            this.gacColPersistentClasses.Name = "gacColPersistentClasses";
            this.gacColPersistentClasses.PaneName = null;
            this.gacColPersistentClasses.Width = 49;
            // 
            // gacColClassCategories
            // 
            this.gacColClassCategories.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.gacColClassCategories.DataPropertyName = "ClassCategories";
            this.gacColClassCategories.DisplayLayout = null;
            this.gacColClassCategories.HeaderText = "Categories";
            this.gacColClassCategories.Image = ((System.Drawing.Image)(resources.GetObject("gacColClassCategories.Image")));
            this.gacColClassCategories.ImageKey = "Show";
            this.gacColClassCategories.Name = "gacColClassCategories";
            this.gacColClassCategories.PaneName = null;
            this.gacColClassCategories.Width = 63;
            // 
            // gacColTargetDatabases
            // 
            this.gacColTargetDatabases.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.gacColTargetDatabases.DataPropertyName = "TargetDatabases";
            this.gacColTargetDatabases.DisplayLayout = null;
            this.gacColTargetDatabases.HeaderText = "Databases";
            this.gacColTargetDatabases.Image = ((System.Drawing.Image)(resources.GetObject("gacColTargetDatabases.Image")));
            this.gacColTargetDatabases.ImageKey = "Show";
            this.gacColTargetDatabases.Name = "gacColTargetDatabases";
            this.gacColTargetDatabases.PaneName = null;
            this.gacColTargetDatabases.Width = 64;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(Ixdevex.Package);
            // 
            // PackageGrid
            // 
            this.Name = "PackageGrid";
            this.Size = new System.Drawing.Size(600, 200);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BorderType = Ixdevex.BorderType.ThreeD;
            this.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ixdevexGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
