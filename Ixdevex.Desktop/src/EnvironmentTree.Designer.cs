namespace Ixdevex.Desktop {
	
	
	public class EnvironmentTree : Ixdevex.UI.Desktop.PContainer {
		
		private Ixdevex.UI.Desktop.PTreeView pTreeView;

		System.ComponentModel.IContainer components = null;
		
        public EnvironmentTree() {

            this.InitializeComponent();
            this.pTreeView.NodeTextClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.pTreeView_NodeTextClick);
        }
        
        private void pTreeView_NodeTextClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e) {

            bool ok = (e.Button == System.Windows.Forms.MouseButtons.Left);
            if (ok == false) {
                return;
            }

            Ixdevex.UI.Desktop.PTreeNode pNode = ((Ixdevex.UI.Desktop.PTreeNode)(e.Node));
            ok = pNode.ShowBoundObject();
            if (ok == false) {
                UI.Warn("No object is linked to this node.");
            }
        }

		protected override void Dispose(bool disposing) {
            if (((disposing && (components != null))
                        == true)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent() {

            this.pTreeView = new Ixdevex.UI.Desktop.PTreeView();
            ((System.Windows.Forms.Control)(this.contentPanel)).SuspendLayout();
            this.SuspendLayout();

            //contentPanel

            ((System.Windows.Forms.Control)(this.contentPanel)).Controls.Add(this.pTreeView);
            ((System.Windows.Forms.Control)(this.contentPanel)).Location = new System.Drawing.Point(0, 18);
            ((System.Windows.Forms.Control)(this.contentPanel)).Size = new System.Drawing.Size(200, 382);

            //titleLabel

            titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            titleLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            titleLabel.Size = new System.Drawing.Size(200, 18);

            //pTreeView

            this.pTreeView.BackColor = System.Drawing.SystemColors.Control;
            this.pTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pTreeView.ClassesToIgnore = "EntryPoint, Module";
            this.pTreeView.DataPropertyName = null;
            this.pTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pTreeView.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular);
            this.pTreeView.ForeColor = System.Drawing.SystemColors.ControlText;
            this.pTreeView.ImageIndex = 0;
            this.pTreeView.Location = new System.Drawing.Point(0, 0);
            this.pTreeView.Name = "pTreeView";
            this.pTreeView.ReadOnly = true;
            this.pTreeView.SelectedImageIndex = 0;
            this.pTreeView.Size = new System.Drawing.Size(200, 382);
            this.pTreeView.TabIndex = 1;

            //EnvironmentTree

            this.FitControls = false;
            this.Name = "EnvironmentTree";
            this.Size = new System.Drawing.Size(200, 400);
            this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.TitleFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.BorderType = Ixdevex.BorderType.None;
            this.TitleVisibility = Ixdevex.TitleVisibility.AlwaysVisible;
            ((System.Windows.Forms.Control)(this.contentPanel)).ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
