using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Ixdevex;

namespace Ixdevex.UI.Desktop {
	/// <summary>
	/// A control that can be used to show textual or numeric information, or
	/// allow the user to enter or edit such information.  This control extends
	/// the WinForms TextBox.
	/// </summary>
	[ToolboxBitmap(typeof(PTextBox), "PTextBox.bmp")]
    public class PTextBox : TextBox, IPCaptionedControl, IPControl, IStyled {
        private Property property;
        private DataClass dataClass;
        private string dataPropertyName;
        PCaption caption;
        private Persistent boundPersistent;
        private string format = null;
        private ShouldResize shouldResize = ShouldResize.Horizontal;
        private bool useAppliedStyles = true;
        private LayoutStyle layoutStyle = null;
        private Pane containingPane;
        private Binding binding;
        private PersistentEventHandler boundModified;

		/// <summary>
		/// Initializes a new instance of the PTextBox class.
		/// </summary>
		public PTextBox() {
            InitializeComponent();
            caption = new PCaption(this);
            boundModified = new PersistentEventHandler(boundPersistent_Modified);
		}

		private void InitializeComponent() {
			SuspendLayout();
			MultilineChanged += new EventHandler(IxdevexTextBox_MultilineChanged);
			Validating += new CancelEventHandler(IxdevexTextBox_Validating);
			ResumeLayout(false);
		}

		private void IxdevexTextBox_MultilineChanged(object sender, EventArgs e) {
			shouldResize = Multiline ? ShouldResize.Both : ShouldResize.Horizontal;
		}

		/// <summary>
		/// Indicates how this control behaves when it is resized.
		/// </summary>
		[Category("Layout"), 
		Description("Indicates how this control should resize when its parent container size changes."),
		DefaultValue(ShouldResize.Horizontal)]
		public ShouldResize ShouldResize {
            get { return shouldResize; }
            set { shouldResize = value; }
        }

		/// <summary>
		/// Gets or sets the name of the public property whose value is bound to
		/// this control at run-time.  If the property is fully qualified, only
		/// the last component of it is bound to this control.  The complete path
		/// string is used to find and display the caption of the control, using
		/// ETD messages.  Text values may also be bound.
		/// </summary>
		[Category("Data"),
        Description("The name of the public property bound to this control.  This should be a property of the object set into the containing IPContainer's DataSource.")]
        public string DataPropertyName {
            get { return dataPropertyName; }
            set { dataPropertyName = value; }
        }

		/// <summary>
		/// Gets or sets the position of the caption alongside the edit box.
		/// </summary>
		[Category("Appearance"), 
		Description("The position of the caption text alongside the textbox.")]
        public CaptionPosition CaptionPosition {
            get { return caption.CaptionPosition; }
            set { caption.CaptionPosition = value; }
        }

		/// <summary>
		/// Gets or sets the distance (in pixels) between the caption and the edit box.
		/// </summary>
		[Category("Appearance"),
		Description("The distance between the caption text label and the textbox.")]
        public int CaptionDistance {
            get { return caption.CaptionDistance; }
            set { caption.CaptionDistance = value; }
        }

        /// <summary>
		/// Gets or sets the caption text.  You can set this value to null; this
		/// will cause the control at run-time (by default) to attempt to find
		/// a caption from the ETD resources, using the dotted path property name.
        /// </summary>
		[Category("Appearance"),
		Description("The caption text to show alongside the textbox.")]
        public string CaptionText {
            get { return caption.Text; }
            set { caption.Text = value; }
        }

        /// <summary>
        /// Gets or sets the font used to paint the caption of this control.
        /// You can set this to null; in this case the control at run-time
        /// (by default) will attempt to find the caption's font from the
        /// caption style in the ETD resources.
        /// </summary>
        [Category("Appearance"), Description("The font of the caption text to show alongside the textbox.")]
        public Font CaptionFont {
            get { return caption.Font; }
            set { caption.Font = value; }
        }

        /// <summary>
        /// Gets or sets the colour used to paint the caption of this control.
        /// You can set this to transparent; in this case the control at run-time
        /// (by default) will attempt to find the caption's colour from the
        /// caption style in the ETD resources.
        /// </summary>
        [Category("Appearance"), Description("The colour of the caption text to show alongside the textbox.")]
        public Color CaptionForeColor {
            get { return caption.ForeColor; }
            set { caption.ForeColor = value; }
        }

		/// <summary>
		/// Gets or sets a format string that will control how the value of this
		/// control is formatted for presentation on the screen.  
		/// </summary>
		/// <remarks>
        /// This string is of the form accepted by the framework [binding.FormatString] 
        /// feature - see the online help for details.  For dates in particular, you
        /// might like to look at [™ http://msdn.microsoft.com/library/defaultcs.asp?url=/library/en-us/cpguide/html/cpconformattingoverview.asp ™]
		/// and [™ http://msdn.microsoft.com/library/defaultcs.asp?url=/library/en-us/cpref/html/frlrfsystemglobalizationdatetimeformatinfoclasstopic.asp ™].
        /// The Format strings for New Zealand date and date/time formats are 
        /// "dd/MM/yyyy" and "dd/MM/yyyy HH:mm:ss" respectively.
		/// </remarks>
		[DefaultValue(null), Category("Behavior"),
		Description("A format string that will be used to format the values in the text box.")]
        public string Format {
            get { return format; }
            set { format = value; }
        }

		/// <summary>
		/// Gets the bounds of the caption.
		/// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Rectangle CaptionBounds { get { return caption.Bounds; } }

		/// <summary>
		/// Gets the user interface object used to represent the ixdevex system
		/// to this system.
		/// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected DesktopUserInterface UI { get { return ((PWindow)FindForm()).UI; } }

		/// <summary>
		/// Get the data object whose value is bound to this control.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected Persistent BoundPersistent { get { return boundPersistent; } }

		/// <summary>
		/// Gets the property that is bound to this control.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected Property Property { get { return property; } }

		/// <summary>
		/// Gets the pane that contains this control.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected Pane ContainingPane { get { return containingPane; } }

		/// <summary>
		/// Gets the width (in pixels) required by any control
		/// attached to the right end of this control.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int AttachedControlWidth { get { return 0; } }

		/// <summary>
		/// Gets or sets the style that will be applied to this control when the
		/// containing window resizes, or the layout changes.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public LayoutStyle LayoutStyle { 
			get { return layoutStyle == null ? PWindow.FindEffectiveStyle(this) : layoutStyle; } 
			set { layoutStyle = value; ApplyLayoutStyle(); } 
		}


		/// <summary>
		/// Gets or sets whether the control will respect automatic application
		/// of the control's associated style.  When set to true, the control
		/// will adopt the properties of the style itself when it is resized
		/// or styled.  
		/// </summary>
		[Category("Layout"), 
		Description("Indicates whether layout styles should be applied to this control at run time."),
		DefaultValue(true)]
		public virtual bool UseAppliedStyles {
            get { return useAppliedStyles; }
            set { useAppliedStyles = value; }
        }

		/// <summary>
		/// Applies the control style to this control, causing it to adjust its
		/// cosmetic properties so that they conform to the style.  Note that
		/// the font and the colours will not be set unless the UseAppliedStyle
		/// property is true.
		/// </summary>
		public virtual void ApplyLayoutStyle() {
            if (useAppliedStyles) {
                LayoutStyle style = LayoutStyle;
                if (style != null) {
                    TextStyle tStyle = style.DataTextStyle;
                    BackColor = tStyle.BackgroundColour;
					Font = tStyle.Font;
                    ForeColor = tStyle.ForegroundColour;
                    tStyle = style.FormTextStyle;
                    CaptionFont = tStyle.Font;
                    CaptionForeColor = tStyle.ForegroundColour;

                    Margin = DesktopUserInterface.ControlMargin(CaptionPosition, style);
                }
            }
		}

		/// <summary>
		/// Binds the container to this control by determining the value of the
		/// control at run-time.
		/// </summary>
		/// <param name="pContainer">The container object that contains this control.
		/// </param>
		public virtual void SetBindings(IPContainer pContainer) {
            if (dataPropertyName != string.Empty && pContainer != null) {
                containingPane = pContainer.Pane;
                Persistent dataSource = pContainer.DataSource as Persistent;
                binding = null;
                if (dataSource != null && dataSource.Class != null) {
                    property = (Property)dataSource.Class.FindMember(0, dataPropertyName);

                    if (property != null) {
						DataBindings.Clear();
						binding = DataBindings.Add("Text", dataSource, dataPropertyName);
						
						if (property.IsObjectMember) {
							ReadOnly = true;
							binding.BindingComplete += new BindingCompleteEventHandler(binding_BindingComplete);
							UpdateVisibles(dataSource);
						} else {
							dataClass = property.MemberClass as DataClass;
							if (dataClass != null) {
								if (dataClass.BaseDataType.TakesLength())
									MaxLength = dataClass.Length;

								if (dataClass.IsMultiValue) {
									binding.Parse += new ConvertEventHandler(binding_Parse);
								}
							}
						}
					} else {
						DataBindings.Clear();
						binding = DataBindings.Add("Text", dataSource, dataPropertyName);  // a property of the class's code only
					}
				} else {
					DataBindings.Clear();
					binding = DataBindings.Add("Text", pContainer.DataSource, dataPropertyName);  // extended data objects only
                }

                if (binding != null)
                    binding.DataSourceUpdateMode = DataSourceUpdateMode.Never;  // OnValidated writes an edit; Mono's binding writes unchanged text too
                if (!string.IsNullOrEmpty(format) && binding != null) {
                    binding.FormatString = format;
                    binding.FormattingEnabled = true;
                }
            }
		}

		private void binding_Parse(object sender, ConvertEventArgs e) {
			string s = e.Value.ToString();
			System.Reflection.MethodInfo parseMethod = ((PersistentClass)dataClass).TargetType.GetMethod("Parse");
			e.Value = parseMethod.Invoke(null, new object[] { s });
		}

		private void binding_BindingComplete(object sender, BindingCompleteEventArgs e) {
			UpdateVisibles((Persistent)e.Binding.DataSource);
		}

        private void UpdateVisibles(Persistent dataSource) {
            if (containingPane != null) {
                if (boundPersistent != null) {
                    containingPane.Visibles.Remove(boundPersistent);
                    boundPersistent.Modified -= boundModified;
                }
                if (property != null) {
                    boundPersistent = property.GetMemberSingleValueFor(dataSource);
                    if (boundPersistent != null) {
                        containingPane.Visibles.Add(boundPersistent);
                        boundPersistent.Modified += boundModified;
                    }
                }
            }
        }

        private void boundPersistent_Modified(object sender, PersistentEventArgs args) {
            if (InvokeRequired) BeginInvoke(new PersistentEventHandler(boundPersistent_Modified), new object[] { sender, args });
            else binding.ReadValue();
        }

		/// <summary>
		/// Releases the resources used by this control.
		/// </summary>
		/// <param name="disposing">Indicates whether the "real" representations(s) 
		/// of this object and its constituent objects should be discarded.</param>
		protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            if (disposing && boundPersistent != null) {
                if (containingPane != null) containingPane.Visibles.Remove(boundPersistent);
                boundPersistent.Modified -= boundModified;
            }
        }

		/// <summary>
		/// Copies the the value currently in the control to its source data object.
		/// </summary>
        public void CopyToDataSource() {
			Binding binding = DataBindings["Text"];
			if (binding != null) binding.WriteValue();
		}

		/// <summary>
		/// Copies the the value of the control's source object to the control
		///GUI object.
		/// </summary>
        public void CopyFromDataSource() {
			Binding binding = DataBindings["Text"];
			if (binding != null) binding.ReadValue();
		}

        protected override void OnValidated(EventArgs e) {
            if (Modified && binding != null) {
                binding.WriteValue();
                Modified = false;
            }
            base.OnValidated(e);
        }

        private void IxdevexTextBox_Validating(object sender, CancelEventArgs e) {
            if (dataClass != null && dataClass.ValidationRequired) {
                object message;
                if (!dataClass.Validate(Text, out message)) {
                    UI.Warn((string)message);
                    e.Cancel = true;
                }
            }
        }

        bool IPControl.ReadOnly { get { return ReadOnly; } set { ReadOnly = value; } }
	}
}
