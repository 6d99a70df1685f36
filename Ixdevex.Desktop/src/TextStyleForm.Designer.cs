using Ixdevex.UI.Desktop;
namespace Ixdevex.Desktop
{

	public class TextStyleForm
		: PContainer
	{

	#region Initialization

		public TextStyleForm()
		{
			InitializeComponent();
		}

	#endregion

	#region Discarding

		protected override void Dispose(
			bool disposing
			)
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

	#endregion

	#region Display

		private void InitializeComponent()
		{
			this.cpkBackgroundColour = new Ixdevex.UI.Desktop.PColourPicker();
			this.cpkForegroundColour = new Ixdevex.UI.Desktop.PColourPicker();
			this.cpkHighlitBackgroundColour = new Ixdevex.UI.Desktop.PColourPicker();
			this.cpkHighlitForegroundColour = new Ixdevex.UI.Desktop.PColourPicker();
			this.fpkFont = new Ixdevex.UI.Desktop.PFontPicker();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.BackColor = System.Drawing.SystemColors.Control;
			this.contentPanel.Controls.Add( this.cpkBackgroundColour );
			this.contentPanel.Controls.Add( this.cpkForegroundColour );
			this.contentPanel.Controls.Add( this.cpkHighlitBackgroundColour );
			this.contentPanel.Controls.Add( this.cpkHighlitForegroundColour );
			this.contentPanel.Controls.Add( this.fpkFont );
			this.contentPanel.Font = new System.Drawing.Font( "Arial", 8.25F );
			this.contentPanel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.contentPanel.Location = new System.Drawing.Point( 2, 19 );
			this.contentPanel.Size = new System.Drawing.Size( 323, 232 );
			// 
			// titleLabel
			// 
			this.titleLabel.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.titleLabel.Font = new System.Drawing.Font( "Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.titleLabel.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.titleLabel.Size = new System.Drawing.Size( 323, 17 );
			// 
			// cpkBackgroundColour
			// 
			this.cpkBackgroundColour.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.cpkBackgroundColour.CaptionDistance = 5;
			this.cpkBackgroundColour.CaptionFont = new System.Drawing.Font( "Arial", 8.25F );
			this.cpkBackgroundColour.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cpkBackgroundColour.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.cpkBackgroundColour.CaptionText = "Background Colour";
			this.cpkBackgroundColour.DataPropertyName = "BackgroundColour";
			this.cpkBackgroundColour.Location = new System.Drawing.Point( 145, 23 );
			this.cpkBackgroundColour.Margin = new System.Windows.Forms.Padding( 10 );
			this.cpkBackgroundColour.Name = "cpkBackgroundColour";
			this.cpkBackgroundColour.Size = new System.Drawing.Size( 134, 21 );
			this.cpkBackgroundColour.TabIndex = 0;
			this.cpkBackgroundColour.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cpkForegroundColour
			// 
			this.cpkForegroundColour.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.cpkForegroundColour.CaptionDistance = 5;
			this.cpkForegroundColour.CaptionFont = new System.Drawing.Font( "Arial", 8.25F );
			this.cpkForegroundColour.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cpkForegroundColour.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.cpkForegroundColour.CaptionText = "Foreground Colour";
			this.cpkForegroundColour.DataPropertyName = "ForegroundColour";
			this.cpkForegroundColour.Location = new System.Drawing.Point( 145, 64 );
			this.cpkForegroundColour.Margin = new System.Windows.Forms.Padding( 10 );
			this.cpkForegroundColour.Name = "cpkForegroundColour";
			this.cpkForegroundColour.Size = new System.Drawing.Size( 134, 21 );
			this.cpkForegroundColour.TabIndex = 1;
			this.cpkForegroundColour.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cpkHighlitBackgroundColour
			// 
			this.cpkHighlitBackgroundColour.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.cpkHighlitBackgroundColour.CaptionDistance = 5;
			this.cpkHighlitBackgroundColour.CaptionFont = new System.Drawing.Font( "Arial", 8.25F );
			this.cpkHighlitBackgroundColour.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cpkHighlitBackgroundColour.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.cpkHighlitBackgroundColour.CaptionText = "Highlit Background Colour";
			this.cpkHighlitBackgroundColour.DataPropertyName = "HighlitBackgroundColour";
			this.cpkHighlitBackgroundColour.Location = new System.Drawing.Point( 145, 105 );
			this.cpkHighlitBackgroundColour.Margin = new System.Windows.Forms.Padding( 10 );
			this.cpkHighlitBackgroundColour.Name = "cpkHighlitBackgroundColour";
			this.cpkHighlitBackgroundColour.Size = new System.Drawing.Size( 134, 21 );
			this.cpkHighlitBackgroundColour.TabIndex = 2;
			this.cpkHighlitBackgroundColour.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cpkHighlitForegroundColour
			// 
			this.cpkHighlitForegroundColour.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.cpkHighlitForegroundColour.CaptionDistance = 5;
			this.cpkHighlitForegroundColour.CaptionFont = new System.Drawing.Font( "Arial", 8.25F );
			this.cpkHighlitForegroundColour.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.cpkHighlitForegroundColour.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.cpkHighlitForegroundColour.CaptionText = "Highlit Foreground Colour";
			this.cpkHighlitForegroundColour.DataPropertyName = "HighlitForegroundColour";
			this.cpkHighlitForegroundColour.Location = new System.Drawing.Point( 145, 146 );
			this.cpkHighlitForegroundColour.Margin = new System.Windows.Forms.Padding( 10 );
			this.cpkHighlitForegroundColour.Name = "cpkHighlitForegroundColour";
			this.cpkHighlitForegroundColour.Size = new System.Drawing.Size( 134, 21 );
			this.cpkHighlitForegroundColour.TabIndex = 3;
			this.cpkHighlitForegroundColour.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// fpkFont
			// 
			this.fpkFont.BackColor = System.Drawing.SystemColors.Window;
			this.fpkFont.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.fpkFont.CaptionDistance = 5;
			this.fpkFont.CaptionFont = new System.Drawing.Font( "Arial", 8.25F );
			this.fpkFont.CaptionForeColor = System.Drawing.SystemColors.ControlText;
			this.fpkFont.CaptionPosition = Ixdevex.CaptionPosition.CloseAligned;
			this.fpkFont.CaptionText = "Font";
			this.fpkFont.DataPropertyName = "Font";
			this.fpkFont.ForeColor = System.Drawing.SystemColors.WindowText;
			this.fpkFont.Location = new System.Drawing.Point( 145, 187 );
			this.fpkFont.Margin = new System.Windows.Forms.Padding( 10 );
			this.fpkFont.Name = "fpkFont";
			this.fpkFont.Size = new System.Drawing.Size( 134, 21 );
			this.fpkFont.TabIndex = 4;
			this.fpkFont.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TextStyleForm
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Font = new System.Drawing.Font( "Arial", 8.25F );
			this.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Name = "TextStyleForm";
			this.Size = new System.Drawing.Size( 327, 253 );
			this.TitleBackColor = System.Drawing.SystemColors.GradientActiveCaption;
			this.TitleFont = new System.Drawing.Font( "Arial", 8.25F, System.Drawing.FontStyle.Bold );
			this.TitleForeColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.contentPanel.ResumeLayout( false );
			this.contentPanel.PerformLayout();
			this.ResumeLayout( false );

		}

		private System.ComponentModel.IContainer components = null;
		private PColourPicker cpkBackgroundColour;
		private PColourPicker cpkForegroundColour;
		private PColourPicker cpkHighlitBackgroundColour;
		private PColourPicker cpkHighlitForegroundColour;
		private PFontPicker fpkFont;

	#endregion

	}

}
