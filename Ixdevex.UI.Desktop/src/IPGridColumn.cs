/*
 * A grid column bound to a PGrid, with per-cell hooks to begin editing, end editing and validate.
 */
using System.Windows.Forms;

namespace Ixdevex.UI.Desktop
{
    public interface IPGridColumn
    {
        void SetBindings(PGrid pGrid);
        void BeginEdit(DataGridViewCell cell);
        void EndEdit(DataGridViewCell cell);
        bool Validating(DataGridViewCell cell);
    }
}
