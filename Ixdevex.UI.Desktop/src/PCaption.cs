/*
 * Keeps a label positioned beside another control. It places the label again whenever that control
 * moves or resizes, or the label's size, font, position or distance changes. The label follows the
 * captioned control into each new parent and leaves the old one. Its location is an offset from
 * the captioned control's Location, because both controls share the same parent.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Ixdevex;

namespace Ixdevex.UI.Desktop
{
  /// <summary>
  /// A label that stays next to the control it labels.
  /// </summary>
  internal class PCaption : Label
  { CaptionPosition captionPosition;
    int captionDistance;

    Control captionedControl;
    Control captionedControlParent;
    /// <summary>
    /// Setting Size inside SetPosition raises OnSizeChanged, which would re-enter SetPosition; this
    /// flag blocks that.
    /// </summary>
    bool dontPosition = false;

    internal CaptionPosition CaptionPosition
    { get { return captionPosition; }
      set
      {
        captionPosition = value;
        SetPosition();
      }
    }

    internal int CaptionDistance
    { get { return captionDistance; }
      set
      {
        captionDistance = value;
        SetPosition();
      }
    }

    /// <summary>
    /// The label is added to a parent only when the control's ParentChanged fires, so a control
    /// that already has a parent at construction does not take the label yet.
    /// </summary>
    internal PCaption(Control captionedControl)
    { this.captionedControl = captionedControl;
      captionedControl.LocationChanged += SetPositionHandler;
      captionedControl.SizeChanged += SetPositionHandler;
      captionedControl.ParentChanged += captionedControl_ParentChanged;
    }

    protected override void OnSizeChanged(EventArgs e)
    { base.OnSizeChanged(e);
      SetPosition();
    }

    protected override void OnFontChanged(EventArgs e)
    { base.OnFontChanged(e);
      SetPosition();
    }

    private void SetPositionHandler(object sender, EventArgs e)
    { SetPosition();
    }

    private void captionedControl_ParentChanged(object sender, EventArgs e)
    { if (captionedControlParent != null)
        captionedControlParent.Controls.Remove(this);

      captionedControlParent = captionedControl.Parent;
      if (captionedControlParent != null)
      { captionedControlParent.Controls.Add(this);
        SetPosition();
      }
    }

    private void SetPosition()
    { if (dontPosition)
        return;

      // Positioning is skipped until the label has text and the control has a parent.
      if (String.IsNullOrEmpty(this.Text) || captionedControlParent == null)
        return;

      dontPosition = true;
      this.Size = this.PreferredSize;

      int x;
      int y; 

      switch(captionPosition)
      {
        case CaptionPosition.CloseAligned:
          // Example: a label 60 wide with distance 4 gives x = -64, so the label ends 4 px left of
          // the control. A control 20 high with a label 14 high gives y = 3, which centres the
          // label vertically.
          x = -(this.Width + captionDistance);
          y = (captionedControl.Height - this.Height) / 2;
          break;

        case CaptionPosition.FarAligned:
          x = captionedControl.Width + captionDistance;
          y = (captionedControl.Height - this.Height) / 2;
          break;

        case CaptionPosition.Above:
          x = 0;
          y = -(this.Height + captionDistance);
          break;

        case CaptionPosition.Below:
          x = 0;
          y = captionedControl.Height + captionDistance;
          break;
          
        // Any other value is placed the same way as CloseAligned.
        default:
          x = -(this.Width + captionDistance);
          y = (captionedControl.Height - this.Height) / 2;
          break;
      }

      this.Location = captionedControl.Location + new Size(x, y);

      dontPosition = false;
    }
  }
}
