/*
 * Shows a font as label text, with an attached ellipsis button that opens a FontDialog, and keeps
 * that font in step with a property of a bound Persistent. SetBindings finds the Member and binds
 * the PFont property, so values from the data source arrive through SetProperties. A font picked
 * in the dialog also goes through SetProperties and is then written back through the Member.
 * Caption properties forward to an owned PCaption, and ApplyLayoutStyle copies fonts and colours
 * from the effective LayoutStyle.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
    public class PFontPicker : Label, IPCaptionedControl
    {
        /// <summary>
        /// Starts at Horizontal to match the DefaultValue attribute on ShouldResize.
        /// </summary>
        private ShouldResize shouldResize = ShouldResize.Horizontal;
        private PAttachedButton pickerButton;
        private string dataPropertyName;
        private PCaption caption;
        /// <summary>
        /// Set by SetBindings; together with member, it decides whether a picked font is written
        /// back.
        /// </summary>
        private Persistent dataSource;
        /// <summary>
        /// Stays null when the data source's class has no member with that name; clicks then change
        /// only the display.
        /// </summary>
        private Member member;
        private bool readOnly = false;
        private LayoutStyle layoutStyle;
        private bool useAppliedStyles = true;
        /// <summary>
        /// Seeds the FontDialog on each click, and is null until a font has been set.
        /// </summary>
        private Font selectedFont = null;

        public PFontPicker()
        {
            InitializeComponent();
            caption = new PCaption(this);
            // Created here because the ReadOnly setter and AttachedControlWidth both use it.
            pickerButton = new PAttachedButton(this);
            pickerButton.ImageKey = "Ellipsis";
            pickerButton.Click += new EventHandler(pickerButton_Click);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Padding = new Padding(2);
            this.BorderStyle = BorderStyle.Fixed3D;
            this.TextAlign = ContentAlignment.MiddleLeft;
            this.ResumeLayout(false);

        }

        [Category("Layout")]
        [Description("Indicates how this control should resize when its parent container size changes.")]
        [DefaultValue(ShouldResize.Horizontal)]
        public ShouldResize ShouldResize
        {
            get { return shouldResize; }
            set { shouldResize = value; }
        }



        [Category("Data"), Description("The name of the public property bound to this control.  This should be a property of the Persistent object set into the containing PersistentControl's DataSource.")]
        public string DataPropertyName
        {
            get
            {
                return this.dataPropertyName;
            }
            set
            {
                this.dataPropertyName = value;
            }
        }

        #region IPCaptionedControl Members
        [Category("Appearance")]
        [Description("The position of the caption text alongside the textbox.")]
        public CaptionPosition CaptionPosition
        {
            get { return caption.CaptionPosition; }
            set { caption.CaptionPosition = value; }
        }

        [Category("Appearance")]
        [Description("The distance between the caption text label and the textbox.")]
        public int CaptionDistance
        {
            get { return caption.CaptionDistance; }
            set { caption.CaptionDistance = value; }
        }

        [Category("Appearance"), Description("The caption text to show alongside the textbox.")]
        public string CaptionText
        {
            get { return caption.Text; }
            set
            {
                caption.Text = value;
            }
        }

        [Category("Appearance"), Description("The font of the caption text to show alongside the textbox.")]
        public Font CaptionFont
        {
            get
            {
                return caption.Font;
            }
            set { caption.Font = value; }
        }

        [Category("Appearance"), Description("The colour of the caption text to show alongside the textbox.")]
        public Color CaptionForeColor
        {
            get { return caption.ForeColor; }
            set
            {
                caption.ForeColor = value;
            }
        }


        [Category("Behavior"), Description("Whether the user is allowed to change the colour shown."),
        DefaultValue(false)]
        public bool ReadOnly
        {
            get { return readOnly; }
            set
            {
                readOnly = value;
                // The button is the only way to choose a font, so disabling it makes the control
                // read-only.
                pickerButton.Enabled = !readOnly;
            }

        }




        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle CaptionBounds
        {
            get { return caption.Bounds; }
        }
        #endregion
        protected DesktopUserInterface UI
        {
            // The control must sit on a PWindow, because the direct cast fails on any other form.
            get { return ((PWindow)this.FindForm()).UI; }
        }
        #region IPControl Members

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public int AttachedControlWidth
        {
            get { return pickerButton.Width; }
        }

        #endregion

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LayoutStyle LayoutStyle
        {
            get
            {
                // A style set locally wins; otherwise PWindow.FindEffectiveStyle is asked on each
                // get.
                return (layoutStyle != null ? layoutStyle : PWindow.FindEffectiveStyle(this));
            }
            set { layoutStyle = value; ApplyLayoutStyle(); }
        }


        [Category("Layout"), Description("Indicates whether layout styles should be applied to this control at run time."),
        DefaultValue(true)]
        public bool UseAppliedStyles
        {
            get { return useAppliedStyles; }
            set { useAppliedStyles = value; }
        }



        /// <summary>
        /// Does nothing when UseAppliedStyles is false or no style is found. The data text style
        /// dresses the label, and the form text style dresses the caption.
        /// </summary>
        public void ApplyLayoutStyle()
        {
            if (!useAppliedStyles)
                return;

            LayoutStyle layoutStyle = LayoutStyle;
            if (layoutStyle == null)
                return;

            TextStyle textStyle = layoutStyle.DataTextStyle;

            Font = (Font)textStyle.Font;
            // Set after Font, so that PreferredHeight is measured with the new font.
            Height = PreferredHeight;
            BackColor = (Color)textStyle.BackgroundColour;
            ForeColor = (Color)textStyle.ForegroundColour;

            textStyle = layoutStyle.FormTextStyle;
            CaptionFont = (Font)textStyle.Font;
            CaptionForeColor = (Color)textStyle.ForegroundColour;
            CaptionDistance = layoutStyle.DefaultCaptionDistance;

            // The margin depends on the current CaptionPosition, so a later change of position
            // needs another ApplyLayoutStyle call.
            Margin = DesktopUserInterface.ControlMargin(CaptionPosition, layoutStyle);
        }

        #region IPControl Members

        public void SetBindings(IPContainer pContainer)
        {
            // Binds only when the container's DataSource is a Persistent whose class has a member
            // found by FindMember under DataPropertyName.
            if (dataPropertyName != string.Empty && pContainer != null)
            {
                dataSource = pContainer.DataSource as Persistent;
                Binding pBinding = null;

                if (dataSource != null)
                {
                    this.member = dataSource.Class.FindMember(0, dataPropertyName);
                    if (member != null)
                    {
                        // Cleared first because WinForms throws when two bindings target the same
                        // control property, as a repeated SetBindings call would otherwise cause.
                        DataBindings.Clear();
                        // Binds this control's PFont property, so the current value is pushed in
                        // through the PFont setter.
                        pBinding = DataBindings.Add("PFont", dataSource, dataPropertyName);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Opens a modal dialog seeded with the current font, with effects hidden. On Cancel
        /// nothing changes; on OK the display updates and, if bound, the font is written back.
        /// </summary>
        private void pickerButton_Click(object sender, EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            dlg.Font = selectedFont;
            dlg.ShowEffects = false;

            DialogResult dr = dlg.ShowDialog();
            if (dr == DialogResult.OK)
            {
                SetProperties(dlg.Font);
                if (member != null)
                    member.SetMemberValueFor(dataSource, (PFont)dlg.Font);
            }
            dlg.Dispose();
        }


        #region IPControl Members


        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PFont PFont
        {
            get
            {
                return (PFont)this.selectedFont;
            }
            set
            {
                this.SetProperties((Font)value);
            }
        }

        /// <summary>
        /// Shared by the dialog and the PFont setter: it keeps the font for the next dialog and
        /// shows PFont.FontText as the label text.
        /// </summary>
        private void SetProperties(Font font)
        {
            selectedFont = font;
            Text = ((PFont)font).FontText;

        }
        #endregion
    }
}
