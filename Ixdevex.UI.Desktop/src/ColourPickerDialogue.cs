/*
 * Lets the user pick a colour from labelled swatches of every KnownColor name, or from the
 * standard ColorDialog. The swatches are split across a named-colour tab and a system-colour tab.
 * The constructor builds the swatches once. A swatch click, the Custom button and the Color setter
 * all write the shared colour field and repaint the sample panel. SetSelectedLabel keeps at most
 * one swatch bold and bordered. Setting Color looks for a swatch with an equal BackColor and, if
 * one is found, brings its tab and position into view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
	public partial class ColourPickerDialogue: Form
	{
	    /// <summary>
	    /// Setup must run after InitializeComponent, because it fills the tab pages created there
	    /// and reads the form's Font.
	    /// </summary>
	    public ColourPickerDialogue()
	    {
	        InitializeComponent();
	        Setup();
	    }

	    /// <summary>
	    /// Until a colour is picked or set, this returns default(Color), which equals Color.Empty.
	    /// </summary>
	    public Color Color
        {
            get
            {
                return colour;
            }
            set
            {
                colour = value;
                SetColour();
            }
        }

        private void Setup()
        {
            // Separate named colours into smaller groups
            string[] colourNames = Enum.GetNames(typeof(KnownColor));
            int count = colourNames.Length;
            List<Color> systemColours = new List<Color>();
            List<Color> basicColours = new List<Color>();
            foreach (string colourName in colourNames)
            {
                Color colour = Color.FromName(colourName);
                // Color.FromName on a KnownColor name yields a colour whose IsSystemColor flag
                // decides the list. For example, "Control" goes to the system list and "Red" to
                // the named list.
                if (colour.IsSystemColor)
                    systemColours.Add(colour);
                else
                    basicColours.Add(colour);
            }
            // Sort the colours based on how they map to colour space
            basicColours.Sort(CompareColours);

            // Add controls
            AddColours(namedColourTab, basicColours);
            // Only the basic list is sorted, so system colours keep the order Enum.GetNames
            // returns.
            AddColours(systemColourTab, systemColours);

            // SetSelectedLabel swaps swatch fonts between these two. Only bold is created here, so
            // only bold is disposed with the form.
            normal = Font;
            bold = new Font(normal, FontStyle.Bold);
            Disposed += delegate { bold.Dispose(); };
        }

        /// <summary>
        /// Stacks one 18-pixel label per colour on a 20-pixel pitch starting at 10, so colour n
        /// (from 0) sits at 10 + 20n; the third colour sits at 50. Each label spans the page width
        /// less 10 on each side and stretches with the page.
        /// </summary>
        private void AddColours(TabPage page, List<Color> colours)
        {
            page.SuspendLayout();
            int top = 10;
            foreach (Color colour in colours)
            {
                string name = colour.ToKnownColor().ToString();
                Label label = new Label();
                label.Name = name;
                label.Text = name;
                label.TextAlign = ContentAlignment.MiddleCenter;
                label.BorderStyle = BorderStyle.None;
                label.BackColor = colour;
                // Brightness runs from 0 to 1. Yellow (0.5) gets black text, while Navy (about
                // 0.25) gets white text.
                label.ForeColor = colour.GetBrightness() > 0.4 ? Color.Black : Color.White;
                label.Location = new Point(10, top);
                label.Size = new Size(page.Width - 20, 18);
                label.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                label.Click += label_Click;
                page.Controls.Add(label);
                top += 20;
            }
            page.ResumeLayout(true);
        }

        /// <summary>
        /// Rebuilds the colour from the label's Text with Color.FromName, so the chosen value keeps
        /// its known-colour name.
        /// </summary>
        private void label_Click(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            colour = Color.FromName(label.Text);
            samplePanel.BackColor = colour;
            SetSelectedLabel(label);
        }

        /// <summary>
        /// Hues are compared first and brightness breaks ties. Greys, Black and White all have hue
        /// 0, so they are ordered by brightness among the other hue-0 colours such as Red.
        /// </summary>
        private int CompareColours(Color x, Color y)
        {
            float hx = x.GetHue();
            float hy = y.GetHue();
            if (hx == hy) return x.GetBrightness().CompareTo(y.GetBrightness());
            return hx.CompareTo(hy);
        }

		/// <summary>
		/// On OK, the custom colour replaces the current one and any swatch highlight is cleared.
		/// On cancel, nothing changes.
		/// </summary>
		private void customButton_Click(object sender, EventArgs e)
		{
			ColorDialog dialogue = new ColorDialog();
			dialogue.AnyColor = true;
			dialogue.FullOpen = true;
			dialogue.Color = colour;
			if (dialogue.ShowDialog() == DialogResult.OK)
			{
				colour = dialogue.Color;
				samplePanel.BackColor = colour;
			    SetSelectedLabel(null);
			}
			dialogue.Dispose();
		}

        /// <summary>
        /// The named tab is searched before the system tab, and the search stops at the first equal
        /// BackColor. Color equality also compares name and known-colour state, so a custom colour
        /// with a swatch's ARGB does not match it.
        /// </summary>
        private void SetColour()
        {
            samplePanel.BackColor = colour;
            foreach (object obj in namedColourTab.Controls)
            {
                Control control = (Control)obj;
                Label label = control as Label;
                if (label != null && label.BackColor == colour)
                {
                    SetSelectedLabel(label);
                    return;
                }
            }
            foreach (object obj in systemColourTab.Controls)
            {
                Control control = (Control)obj;
                Label label = control as Label;
                if (label != null && label.BackColor == colour)
                {
                    SetSelectedLabel(label);
                    return;
                }
            }
        }

        /// <summary>
        /// Passing null only clears the highlight. The cast to TabPage holds because AddColours
        /// adds each label directly to a tab page.
        /// </summary>
        private void SetSelectedLabel(Label label)
        {
            if (selectedLabel != null)
            {
                selectedLabel.BorderStyle = BorderStyle.None;
                selectedLabel.Font = normal;
            }
            selectedLabel = label;
            if (label != null)
            {
                label.BorderStyle = BorderStyle.Fixed3D;
                label.Font = bold;
                TabPage page = (TabPage)label.Parent;
                colourTabs.SelectTab(page);
                page.ScrollControlIntoView(label);
            }
        }

        private Label selectedLabel;
        private Font normal;
	    private Font bold;
	    private Color colour;
	}
}
