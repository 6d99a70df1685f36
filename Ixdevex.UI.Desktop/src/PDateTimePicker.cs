/*
 * Lets a date-time picker show an empty value. A sentinel date, one tick past today's midnight,
 * stands for "blank". While the picker holds it, a label in the parent is raised over the client
 * area to hide the text. Data binding goes through BoundValue, which maps the sentinel to and from
 * DateTime.MinValue. SetBindings also narrows MinDate and MaxDate to the bound member's validation
 * range while keeping the sentinel inside it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Ixdevex;

namespace Ixdevex.UI.Desktop
{
	public class PDateTimePicker : DateTimePicker, IPCaptionedControl, IPControl, IStyled
	{
		private string dataPropertyName;

		private PCaption caption;

		ShouldResize shouldResize = ShouldResize.Horizontal;

		private LayoutStyle layoutStyle;
		private bool useAppliedStyles = true;

		/// <summary>
		/// Lives in the picker's parent, not inside the picker. Its coordinates are therefore
		/// parent coordinates, and z-order against the picker decides whether it shows.
		/// </summary>
		private Label blankLabel;
		private Binding binding;

		/// <summary>
		/// Today's date plus one tick, fixed when the picker is constructed. A value equal to it
		/// means "blank".
		/// </summary>
		private readonly DateTime blankToday = DateTime.Today + new TimeSpan(1);

		public PDateTimePicker() : base()
		{
			caption = new PCaption(this);
			blankLabel = new Label();
			blankLabel.Text = " ";
		}

		[Category("Layout")]
		[DefaultValue(ShouldResize.Horizontal)]
		[Description("Indicates how this control should resize when its parent container size changes.")]
		public ShouldResize ShouldResize { get { return shouldResize; }
			set { shouldResize = value; } }

		[Category("Data")]
		[Description("The name of the public property bound to this control.  This should be a property of the Persistent object set into the containing PersistentControl's DataSource.")]
		public string DataPropertyName { get { return dataPropertyName; } set { dataPropertyName = value; } }

		[Category("Appearance")]
		[Description("The position of the caption text alongside the datetime picker.")]
		public CaptionPosition CaptionPosition { get { return caption.CaptionPosition; } set { caption.CaptionPosition = value; } }

		[Category("Appearance")]
		[Description("The distance between the caption text label and the datetime picker.")]
		public int CaptionDistance { get { return caption.CaptionDistance; } set { caption.CaptionDistance = value; } }

		[Category("Appearance")]
		[Description("The caption text to show alongside the datetime picker.")]
		public string CaptionText { get { return caption.Text; } set { caption.Text = value; } }

		[Category("Appearance")]
		[Description("The font of the caption text to show alongside the datetime picker.")]
		public Font CaptionFont { get { return caption.Font; } set { caption.Font = value; } }

		[Category("Appearance")]
		[Description("The colour of the caption text to show alongside the datetime picker.")]
		public Color CaptionForeColor {  get { return caption.ForeColor; } set { caption.ForeColor = value; } }

		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Whether the user is allowed to change the value shown.")]
		public bool ReadOnly
		{
			get { return !Enabled; }
			set { Enabled = !value; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Rectangle CaptionBounds { get { return caption.Bounds; } }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		private DesktopUserInterface UI { get { return ((PWindow)FindForm()).UI; } }

		/// <summary>
		/// Each new parent gets the label, sent to the back so it starts hidden behind the picker.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			if (this.Parent != null)
			{
				this.Parent.Controls.Add(blankLabel);
				blankLabel.SendToBack();
			}

			base.OnParentChanged(e);
		}

		protected override void OnLocationChanged(EventArgs e)
		{
			base.OnLocationChanged(e);
			SetBlankLabel();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			SetBlankLabel();
		}

		/// <summary>
		/// Covers the client area inside the border. For Height 24 and ClientSize.Height 20, the
		/// label sits at Top + 1 + 2 and is 19 high. The right-hand 17 pixels of the client width
		/// stay uncovered.
		/// </summary>
		private void SetBlankLabel()
		{
			blankLabel.Top = Top + 1 + (Height - ClientSize.Height) / 2;
			blankLabel.Left = Left + (Width + 1 - ClientSize.Width) / 2;
			blankLabel.Height = this.ClientSize.Height - 1;
			blankLabel.Width = this.ClientSize.Width - 17;
		}

		/// <summary>
		/// Raising the label hides the shown date while the value equals the sentinel. Any other
		/// value pushes the label behind again.
		/// </summary>
		protected override void OnValueChanged(EventArgs eventargs)
		{
			base.OnValueChanged(eventargs);

			if (Value == blankToday)
			{
				blankLabel.BringToFront();
			}
			else
			{
				blankLabel.SendToBack();
			}
		}

		/// <summary>
		/// Zero, so PLayoutEngine scales this control's width without reserving room for an
		/// attached control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int AttachedControlWidth { get { return 0; } }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LayoutStyle LayoutStyle
		{
			get
			{
				// An explicitly set style wins; otherwise the style is looked up from the
				// containing window.
				return layoutStyle != null ? layoutStyle : PWindow.FindEffectiveStyle(this);
			}
			set
			{
				layoutStyle = value;
				ApplyLayoutStyle(); // In case manually switching control before adding
			}
		}

		[Category("Layout")]
		[DefaultValue(true)]
		[Description("Indicates whether layout styles should be applied to this control at run time.")]
		public bool UseAppliedStyles
		{
			get { return useAppliedStyles; }
			set { useAppliedStyles = value; }
		}

		/// <summary>
		/// Does nothing when applied styles are off or no style is found. The data text style goes
		/// to the field, the calendar and the blank label, so the label matches the field
		/// background. The form text style goes to the caption.
		/// </summary>
		public void ApplyLayoutStyle()
		{
			if (!useAppliedStyles)
				return;
			
			LayoutStyle layoutStyle = LayoutStyle;
			if (layoutStyle == null)
				return;

			TextStyle ts = layoutStyle.DataTextStyle;
			Font = ts.Font;
			CalendarFont = Font;
			CalendarMonthBackground = ts.BackgroundColour;
			blankLabel.BackColor = ts.BackgroundColour;
			CalendarTitleBackColor = ts.BackgroundColour;
			CalendarForeColor = ts.ForegroundColour;
			CalendarTitleForeColor = ts.ForegroundColour;

			ts = layoutStyle.FormTextStyle;
			CaptionFont = ts.Font;
			CaptionForeColor = ts.ForegroundColour;
			CaptionDistance = layoutStyle.DefaultCaptionDistance;

			Margin = DesktopUserInterface.ControlMargin(CaptionPosition, layoutStyle);
		}

		public void SetBindings(IPContainer pc)
		{
			// Does nothing without a property name or container.
			if (!string.IsNullOrEmpty(dataPropertyName) && pc != null)
			{
				// Clearing first keeps repeated calls from stacking bindings. BoundValue, not
				// Value, is bound so that a blank reaches the data source as DateTime.MinValue.
				DataBindings.Clear();
				binding = new Binding("BoundValue", pc.DataSource, dataPropertyName);
				DataBindings.Add(binding);

				Persistent p = pc.DataSource as Persistent;
				if (p != null)
				{
					Member m = p.Class.FindMember(0, dataPropertyName);
					if (m != null)
					{
						DataClass dc = m.MemberClass as DataClass;
						if (dc != null && dc.ValidationRequired)
						{
							// One day below the member's low limit, clamped up to MinimumDateTime.
							DateTime min = dc.LowDatetime - TimeSpan.FromDays(1);
							MinDate = min < MinimumDateTime ? MinimumDateTime : min;
							// Raised to at least the sentinel, so a blank can still be assigned
							// within MaxDate, then clamped down to MaximumDateTime.
							DateTime max = dc.HighDatetime < blankToday ? blankToday : dc.HighDatetime;
							MaxDate = max > MaximumDateTime ? MaximumDateTime : max;
						}
					}
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DateTime BoundValue
		{
			get
			{
				return Value == blankToday ? DateTime.MinValue : Value;
			}
			set
			{
				Value = value == DateTime.MinValue ? blankToday : value;
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			// Stores the sentinel, which also raises the blank label through OnValueChanged.
			if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
				BoundValue = DateTime.MinValue;
		}
	}
}
