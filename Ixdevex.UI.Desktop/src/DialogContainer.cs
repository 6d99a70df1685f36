/*
 * Builds a modal dialog that hosts one content container above a row of up to three buttons, with
 * the buttons filled from the right. The constructor labels the buttons and picks the accept and
 * cancel buttons from text prefixes; SetContent or AddingContentToHost records the container and
 * sizes the main panel. ApplyLayoutStyle restyles and repositions the buttons and rescales the
 * window. Each button click goes through SetDialogResult, which validates the container's data
 * source before closing and sets ModalResult.
 */
using System;
using System.Windows.Forms;
using Ixdevex;
using Ixdevex.Util;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
namespace Ixdevex.UI.Desktop {
	#region DialogContainer
	public partial class DialogContainer : PWindow {
		private float designFontHeight;
		internal DialogContainer(
				DesktopUserInterface ui, string title, params string[] buttonTexts)
				: base(ui, true) {
			InitializeComponent();
			this.Text = title;
			// Buttons are ordered left to right on screen, so btnThree is the rightmost.
			Button[] buttons = new Button[] { btnOne, btnTwo, btnThree };
			int supplied = buttonTexts.Length;
			// Unused buttons come from the left, so the supplied texts fill the rightmost buttons.
			// With two texts, spare is 1, used is {btnTwo, btnThree} and btnOne is hidden. At most
			// three texts are expected.
			int spare = buttons.Length - supplied;
			Button[] used = new Button[supplied];
			Array.Copy(buttons, spare, used, 0, supplied);
			for(int i = 0; i < spare; i++) {
				Button button = buttons[i];
				button.Enabled = false;
				button.Visible = false;
			}
			for(int i = 0; i < supplied; i++) {
				Button button = used[i];
				string text = buttonTexts[i];
				// A leading "+" makes this the Enter (accept) button and a leading "-" makes it
				// the Esc (cancel) button. The prefix is removed from the visible text.
				if(text.StartsWith("+")) {
					button.Text = text.Substring(1);
					this.AcceptButton = button;
				}
				else if(text.StartsWith("-")) {
					button.Text = text.Substring(1);
					this.CancelButton = button;
				}
				else
					button.Text = text;
			}
			Load += this.DialogContainer_Load;
			designFontHeight = Font.GetHeight();
		}
		private void DialogContainer_Load(object sender, EventArgs e) {
			PWindow ownerForm = UI.MainWindow as PWindow;
			if(ownerForm != null) {
				LayoutStyle = ownerForm.LayoutStyle;
				ApplyEffectiveStyle(this);
			}
			// Gives the hosted container the initial focus.
			if(pContainer != null) pContainer.Select();
		}
		private PContainer pContainer;
		internal void SetContent(PContainer content) {
			pContainer = content;
			MainPanelSize = content.Size;
			content.Dock = DockStyle.Fill;
			mainPanel.Controls.Add(content);
			content.TitleVisibility = TitleVisibility.NotVisible;
			content.Padding = new System.Windows.Forms.Padding(0);
		}
		private Size designMainPanelSize;
		internal override void AddingContentToHost(Control host, Control content) {
			MainPanelSize = content.Size;
			content.Dock = DockStyle.Fill;
			pContainer = content as PContainer;
			if(pContainer != null) {
				pContainer.TitleVisibility = TitleVisibility.NotVisible;
				pContainer.Padding = new System.Windows.Forms.Padding(0);
			}
		}
		public override void ApplyLayoutStyle() {
			base.ApplyLayoutStyle();
			LayoutStyle ls = this.LayoutStyle;
			if(ls == null) return;
			BackColor = ls.FormTextStyle.BackgroundColour;
			DesktopUserInterface.ApplyToButtonBase(btnOne, ls);
			DesktopUserInterface.ApplyToButtonBase(btnTwo, ls);
			DesktopUserInterface.ApplyToButtonBase(btnThree, ls);
			float sf = (float)ls.SizeFactor;
			int separation = ls.ControlHorizontalSeparation;
			int vSeparation = ls.ControlVerticalSeparation;
			// Lays the buttons out right to left from btnThree, so autosized widths never overlap.
			btnTwo.Left = btnThree.Left - btnTwo.Width - separation;
			btnOne.Left = btnTwo.Left - btnOne.Width - separation;
			// The panel is one button tall plus a vertical gap, and the buttons sit half a gap
			// from its top. For example, 23 + 10 gives 33, with the buttons at top 5.
			buttonPanel.Height = btnOne.Height + vSeparation;
			int top = vSeparation / 2;
			btnOne.Top = top;
			btnTwo.Top = top;
			btnThree.Top = top;
			this.Width = (int)(this.Width * sf);
			// Client height is rebuilt from the stored design size, not the current height. With sf 1.5,
			// design height 445 and a 33 panel, this gives a client height of 667 + 33 = 700.
			this.ClientSize = new Size(this.ClientSize.Width,
					(int)(designMainPanelSize.Height * sf) + buttonPanel.Height);
		}
		[Category("Layout"), Description(
				"The size of the main panel of the dialogue box, " +
				"excluding the button panel at the bottom.")]
		public Size MainPanelSize {
			get { return mainPanel.Size; }
			set {
				// The requested size is remembered for ApplyLayoutStyle. The client area is then
				// grown by the button panel height.
				designMainPanelSize = value;
				this.ClientSize = new Size(value.Width, value.Height + buttonPanel.Height);
			}
		}
		[Browsable(false)]
		internal override Control RootHost { get { return mainPanel; } }
		private void btnOne_Click(object sender, EventArgs e) {
			SetDialogResult(btnOne, ModalResult.ButtonOne);
		}
		private void btnTwo_Click(object sender, EventArgs e) {
			SetDialogResult(btnTwo, ModalResult.ButtonTwo);
		}
		private void btnThree_Click(object sender, EventArgs e) {
			SetDialogResult(btnThree, ModalResult.ButtonThree);
		}
		public ModalResult ModalResult { get { return modalResult; } }
		/// <summary>
		/// Stays Negative when the window is closed without any button.
		/// </summary>
		private ModalResult modalResult = ModalResult.Negative;
		/// <summary>
		/// The result ORs the button flag with a form flag. Accept and other buttons validate
		/// first; if that fails DialogResult is not set, so the modal form stays open. Cancel
		/// closes without validating.
		/// </summary>
		internal void SetDialogResult(IButtonControl button, ModalResult buttonResult) {
			if(button == AcceptButton) {
				if(ValidateContent()) {
					this.DialogResult = DialogResult.OK;
					modalResult = buttonResult | ModalResult.Positive;
				}
			}
			else if(button == CancelButton) {
				this.DialogResult = DialogResult.Cancel;
				modalResult = buttonResult | ModalResult.Negative;
			}
			else {
				if(ValidateContent()) {
					this.DialogResult = DialogResult.Ignore;
					modalResult = buttonResult | ModalResult.Neutral;
				}
			}
		}
		private bool ValidateContent() {
			// No container, or a data source that is not Persistent, counts as valid. A null
			// message from Validate means valid; anything else is shown as a warning.
			Persistent p = pContainer == null ? null : pContainer.DataSource as Persistent;
			string message = p == null ? null : p.Validate();
			bool ok = message == null;
			if(!ok) UI.Warn(message);
			return ok;
		}
	}
	#endregion
} // namespace
