/*
 * Lets the user choose which kinds of code to generate and which databases to update. The four
 * check boxes bind by DataPropertyName to like-named flags on the data source. SetBindings casts
 * the data source to a CodeGenerationParameterSet and loads its UpdateDatabases into the checked
 * list as the candidate databases. It then empties that collection, so afterwards the collection
 * holds only what the user ticks. The ItemCheck handler keeps the collection matching the ticks,
 * and ApplyLayoutStyle recolours the list and label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Ixdevex;
using Ixdevex.UI.Desktop;
using Ixdevex.Desktop;

namespace Ixdevex.Desktop
{
	public class CodeGenerationForm : PContainer
	{
        private PCheckBox chkGenerateModelClasses;
        private PCheckBox chkGenerateOperationClasses;
        private PCheckBox chkGenerateDefaultLayouts;

        private PCheckBox chkGenerateDesktopUiClasses;
        private CheckedListBox lstUpdateDatabases;
        private Label lblUpdateDatabases;

        /// <summary>
        /// Set in SetBindings; its UpdateDatabases collection is edited by the ItemCheck handler
        /// from then on.
        /// </summary>
        private CodeGenerationParameterSet parameters;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
        
		private void InitializeComponent()
		{
            this.chkGenerateModelClasses = new Ixdevex.UI.Desktop.PCheckBox();
            this.chkGenerateOperationClasses = new Ixdevex.UI.Desktop.PCheckBox();
            this.chkGenerateDefaultLayouts = new Ixdevex.UI.Desktop.PCheckBox();
            this.chkGenerateDesktopUiClasses = new Ixdevex.UI.Desktop.PCheckBox();
            this.lstUpdateDatabases = new System.Windows.Forms.CheckedListBox();
            this.lblUpdateDatabases = new System.Windows.Forms.Label();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // contentPanel
            // 
            this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
            this.contentPanel.Controls.Add(this.chkGenerateModelClasses);
            this.contentPanel.Controls.Add(this.chkGenerateOperationClasses);
            this.contentPanel.Controls.Add(this.chkGenerateDefaultLayouts);
            this.contentPanel.Controls.Add(this.chkGenerateDesktopUiClasses);
            this.contentPanel.Controls.Add(this.lstUpdateDatabases);
            this.contentPanel.Controls.Add(this.lblUpdateDatabases);
            this.contentPanel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contentPanel.Location = new System.Drawing.Point(2, 2);
            this.contentPanel.Size = new System.Drawing.Size(418, 189);
            // 
            // titleLabel
            // 
            this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Size = new System.Drawing.Size(422, 0);
            // 
            // chkGenerateModelClasses
            // 
            this.chkGenerateModelClasses.AutoSize = true;
            this.chkGenerateModelClasses.DataPropertyName = "GenerateModelClasses";
            this.chkGenerateModelClasses.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkGenerateModelClasses.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkGenerateModelClasses.Location = new System.Drawing.Point(25, 30);
            this.chkGenerateModelClasses.Margin = new System.Windows.Forms.Padding(10);
            this.chkGenerateModelClasses.Name = "chkGenerateModelClasses";
            this.chkGenerateModelClasses.Size = new System.Drawing.Size(144, 18);
            this.chkGenerateModelClasses.TabIndex = 0;
            this.chkGenerateModelClasses.Text = "Generate Model Classes";
            // 
            // chkGenerateOperationClasses
            // 
            this.chkGenerateOperationClasses.AutoSize = true;
            this.chkGenerateOperationClasses.DataPropertyName = "GenerateOperationClasses";
            this.chkGenerateOperationClasses.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkGenerateOperationClasses.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkGenerateOperationClasses.Location = new System.Drawing.Point(25, 68);
            this.chkGenerateOperationClasses.Margin = new System.Windows.Forms.Padding(10);
            this.chkGenerateOperationClasses.Name = "chkGenerateOperationClasses";
            this.chkGenerateOperationClasses.Size = new System.Drawing.Size(163, 18);
            this.chkGenerateOperationClasses.TabIndex = 1;
            this.chkGenerateOperationClasses.Text = "Generate Operation Classes";
            // 
            // chkGenerateDefaultLayouts
            // 
            this.chkGenerateDefaultLayouts.AutoSize = true;
            this.chkGenerateDefaultLayouts.DataPropertyName = "GenerateDefaultLayouts";
            this.chkGenerateDefaultLayouts.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkGenerateDefaultLayouts.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkGenerateDefaultLayouts.Location = new System.Drawing.Point(25, 106);
            this.chkGenerateDefaultLayouts.Margin = new System.Windows.Forms.Padding(10);
            this.chkGenerateDefaultLayouts.Name = "chkGenerateDefaultLayouts";
            this.chkGenerateDefaultLayouts.Size = new System.Drawing.Size(150, 18);
            this.chkGenerateDefaultLayouts.TabIndex = 2;
            this.chkGenerateDefaultLayouts.Text = "Generate Default Layouts";
            // 
            // chkGenerateDesktopUiClasses
            // 
            this.chkGenerateDesktopUiClasses.AutoSize = true;
            this.chkGenerateDesktopUiClasses.DataPropertyName = "GenerateDesktopUiClasses";
            this.chkGenerateDesktopUiClasses.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkGenerateDesktopUiClasses.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkGenerateDesktopUiClasses.Location = new System.Drawing.Point(25, 144);
            this.chkGenerateDesktopUiClasses.Margin = new System.Windows.Forms.Padding(10);
            this.chkGenerateDesktopUiClasses.Name = "chkGenerateDesktopUiClasses";
            this.chkGenerateDesktopUiClasses.Size = new System.Drawing.Size(167, 18);
            this.chkGenerateDesktopUiClasses.TabIndex = 3;
            this.chkGenerateDesktopUiClasses.Text = "Generate Desktop UI Classes";
            // 
            // lstUpdateDatabases
            // 
            this.lstUpdateDatabases.FormattingEnabled = true;
            this.lstUpdateDatabases.Location = new System.Drawing.Point(234, 45);
            this.lstUpdateDatabases.Name = "lstUpdateDatabases";
            this.lstUpdateDatabases.Size = new System.Drawing.Size(168, 124);
            this.lstUpdateDatabases.TabIndex = 6;
            // 
            // lblUpdateDatabases
            // 
            this.lblUpdateDatabases.AutoSize = true;
            this.lblUpdateDatabases.Location = new System.Drawing.Point(234, 26);
            this.lblUpdateDatabases.Name = "lblUpdateDatabases";
            this.lblUpdateDatabases.Size = new System.Drawing.Size(129, 14);
            this.lblUpdateDatabases.TabIndex = 5;
            this.lblUpdateDatabases.Text = "Update These Databases";
            // 
            // CodeGenerationForm
            // 
            this.Name = "CodeGenerationForm";
            this.Size = new System.Drawing.Size(422, 193);
            this.Title = "";
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TitleVisibility = Ixdevex.TitleVisibility.NotVisible;
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }
	    private System.ComponentModel.IContainer components = null;

	    public CodeGenerationForm()
		{
			InitializeComponent();
		}

        public override void SetBindings(IPContainer pc)
        {
            base.SetBindings(pc);

            // populate the list of update databases with selectable databases
            parameters = (CodeGenerationParameterSet)this.DataSource;
            // The incoming UpdateDatabases contents become the choices. The loop and the Clear
            // below run before the handler is attached, so building the list never adds to or
            // removes from the collection.
            lstUpdateDatabases.Items.AddRange(parameters.UpdateDatabases.ToArray());
            for (int index = 0; index < lstUpdateDatabases.Items.Count; index++)
                lstUpdateDatabases.SetItemChecked(index, false);
            parameters.UpdateDatabases.Clear();
            lstUpdateDatabases.ItemCheck += new ItemCheckEventHandler(lstUpdateDatabases_ItemCheck);
        }

        private void lstUpdateDatabases_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the box changes state, so the new state comes from
            // e.NewValue. AddIfAbsent keeps a database from being listed twice. An Indeterminate
            // value leaves the collection unchanged.
            if (e.NewValue == CheckState.Checked)
                parameters.UpdateDatabases.AddIfAbsent((Database)lstUpdateDatabases.Items[e.Index]);
            else if (e.NewValue == CheckState.Unchecked)
                parameters.UpdateDatabases.Remove(lstUpdateDatabases.Items[e.Index]);
        }

        public override void ApplyLayoutStyle()
        {
            base.ApplyLayoutStyle();

            // get the layout style and make sure it is not null
            LayoutStyle layoutStyle = this.LayoutStyle;
            // With no style, the designer colours and font set in InitializeComponent stay in
            // place.
            if (layoutStyle == null) { return; }

            // apply the form style
            TextStyle style = layoutStyle.FormTextStyle;
            lstUpdateDatabases.BackColor = style.BackgroundColour;
            lstUpdateDatabases.ForeColor = style.ForegroundColour;
            lblUpdateDatabases.Font = style.Font;

            // re-size the update databases label
            lblUpdateDatabases.Size = lblUpdateDatabases.PreferredSize;
        }
	}
}
