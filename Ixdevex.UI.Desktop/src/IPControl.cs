using System.ComponentModel;
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
    /// <summary>
    /// Implemented by Controls that are designed for use on PWindows, allowing them to be discovered and bound at run time.
    /// </summary>
    public interface IPControl : IStyled
    {
        string DataPropertyName { get; set; }
        void SetBindings(IPContainer ixdevexContainer);
        int AttachedControlWidth { get; }

        bool ReadOnly { get; set; }

        ShouldResize ShouldResize { get; set; }
    }
}
