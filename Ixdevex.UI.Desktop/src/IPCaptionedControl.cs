using System.Windows.Forms;
using System.Drawing;

namespace Ixdevex.UI.Desktop
{
    /// <summary>
    /// Implemented by controls that have an associated text label which describes it's function on the page
    /// </summary>
    public interface IPCaptionedControl : IPControl
    {
        string CaptionText { get; set; }
        int CaptionDistance { get; set; }
        Font CaptionFont { get; set; }
        Color CaptionForeColor { get; set; }
        CaptionPosition CaptionPosition { get; set; }
        Rectangle CaptionBounds { get; }
    }
}
